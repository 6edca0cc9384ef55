/*
 * After the base grid lays out its children, sizes the top background sprite to the grid's span
 * minus a fixed 600 margin and places the bottom sprite just beneath it.
 */
using UnityEngine; 

public class UIGridEx : UIGrid 
{ 
    public UISprite BgSpriteTop; 
    public UISprite BgSpriteBottom; 
    
    public override void Reposition() 
    { 
        base.Reposition();
        if (BgSpriteTop != null && BgSpriteBottom != null)
        {
            BgSpriteTop.width = (int)(cellWidth * maxPerLine) - 600;
            // With cellHeight 300, nine children and maxPerLine 3, the height is 300*9/3-600,
            // which is 300.
            BgSpriteTop.height = (int)(cellHeight * transform.childCount / maxPerLine) - 600;            
            BgSpriteTop.transform.localPosition = new Vector3(BgSpriteTop.width/2 + 50, -BgSpriteTop.height/2 - 180);            
            BgSpriteBottom.transform.localPosition = new Vector3(BgSpriteTop.transform.localPosition.x-50, -BgSpriteTop.height - 200);             
        }
    } 
} 
