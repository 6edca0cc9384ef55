/*
 * Menu controller: initialises Facebook at Awake, keeps the screen awake, opens the missions list
 * when the scene was loaded with goToLevels, and routes the Escape/back key to the newest open
 * dialog.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    void Awake()
    {
	FBManager.Init();
	// On WebGL the Facebook login starts automatically.
	if (Application.platform == RuntimePlatform.WebGLPlayer)
	{
	    FBManager.Login();
	}
    }

    void Start()
    {

		// Keeps the device screen from dimming or sleeping during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (ScenesManager.Instance.GetSceneArgument<bool>("goToLevels"))
        {
            ShowMissionsList();
        }
    }

    void Update()
    {
        HandleBackButton();
    }

    public void Exit()
    {
        // Sends the Android activity to the background through moveTaskToBack instead of ending
        // the process.
        using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call<bool>("moveTaskToBack", true);
        }
    }

    public void OpenFacebookUrl()
    {
        string fbId = "fb://www.facebook.com/examplestudio";
        string fbUrl = "https://www.facebook.com/examplestudio";
        float startTime = Time.timeSinceLevelLoad;
        // Tries the app-scheme link first, then also opens the web address if the level clock
        // shows at most one second between the two checks.
        Application.OpenURL(fbId);
        if (Time.timeSinceLevelLoad - startTime <= 1f)
            Application.OpenURL(fbUrl);
    }

    public void ShowMissionsList()
    {
        var mission = GameObject.Find("ButtonStart");
        if (mission)
        {
            var tweens = mission.GetComponents<UIPlayTween>();
            // ButtonStart must carry at least two UIPlayTween components.
            tweens[0].Play(true);
            tweens[1].Play(true);
        }
    }

    private void HandleBackButton()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // previous dialog
            var dialogService = ServiceLocator.Get<IDialogService>();
            if (dialogService.HasOpenedDialogs())
                dialogService.GetLastDialog().CloseAction();
        }
    }

    public void BuyPro()
    {
        // Opens the purchase dialog with false as its argument.
        ServiceLocator.Get<IDialogService>().Open<BuyProDialog>(false);
    }

    public void RateUs()
    {
		Application.OpenURL("mailto:support@studio.example");
	}
}
