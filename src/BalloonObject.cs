/*
 * A rope-connectable balloon that floats upward with negative gravity until Explode plays its pop
 * animation and sound, then 0.2 s later hides it and lets it fall.
 */
using UnityEngine;

public class BalloonObject : RopeConnectableObject
{
	public bool IsExploded { get; private set; }

	public override void Activate()
	{
		base.Activate();
		IsExploded = false;
	}

	public override void Deactivate()
	{
		base.Deactivate();
		// Returning early from base.Deactivate does not end this override, so the hint check is
		// repeated before any component is touched.
		if (isHintObject && !GameManager.IsEditorMode)
			return;
		// Drops a hide that is still pending when the balloon is reset within 0.2 s of popping.
		CancelInvoke("Exploded");

		GetComponent<SpriteRenderer>().enabled = true;
		GetComponent<PolygonCollider2D>().enabled = true;
		GetComponent<Rigidbody2D>().gravityScale = -1.5f;
		// Speed 0 plus Rebind holds the animator on its starting pose until the next Explode.
		GetComponent<Animator>().speed = 0;
		GetComponent<Animator>().Rebind();
		GetComponent<Shadow>().enabled = true;
	}

	public void Explode()
	{
		if (IsExploded == false)
		{			
			GetComponent<Animator>().enabled = true;			
			GetComponent<Animator>().speed = 1;                        
			GetComponent<Animator>().Play("balloon", -1, 0);
			Invoke("Exploded", 0.2f);
			ObjectSoundAudioSource.Play();
			IsExploded = true;
			
		}
	}	

	void Exploded()
	{
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<PolygonCollider2D>().enabled = false;
		GetComponent<Rigidbody2D>().gravityScale = 1;
		GetComponent<Shadow>().enabled = false;
	}
}
