/*
 * Runs the main menu. Start restores normal time and sets up the ad networks. On Android it also
 * starts an analytics session and creates a native exit dialog through the Java bridge, then
 * decides whether to show the rate prompt. Update opens the exit dialog on the Android back key
 * and routes raycast clicks to the play, feedback, more-apps and rate-prompt buttons. While the
 * rate prompt is up, isDisable blocks the other buttons until yes or no closes it.
 */
using UnityEngine;

public class MainMenuScene : MonoBehaviour {

	public GameObject backGroundImage;
	public GameObject PlayButton;
	public GameObject FeedBack;
	public GameObject MoreApps;
	RaycastHit hit;
	public AudioClip Click;
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;
    public GameObject rateUsDialoge;
    public GameObject yes;
    public GameObject NoButton;
    bool isDisable;
	// Use this for initialization
	void Start () {
		// Resets the time scale in case this scene was loaded while time was frozen.
		Time.timeScale = 1;
		AdNetworkID_Android.LoadAdNetworks ();
		AdNetworkID_Android.loadMainMenu ();
        isDisable = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            FlurryAgent.Instance.onStartSession(AdNetworkID_Android.FLURRY_ID);
            exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
		    exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
		    exitClassObject.Call("CreateExitDialog");
        }
        ShowDailoge();
	}

    void ShowDailoge()
    {
        // Shows the prompt only when the level scene's counter has reached 2, then resets it to 0,
        // so the next prompt needs two more returns.
        if (PlayerPrefs.GetInt("rateus") > 1 && PlayerPrefs.GetInt("rateus") < 3)
        {

            rateUsDialoge.SetActive(true);
            PlayerPrefs.SetInt("rateus", 0);
            isDisable = true;
        }
        else if (PlayerPrefs.GetInt("rateus") == 2)
        {
            PlayerPrefs.SetInt("rateus", 0);
        }
    }

    void OnApplicationQuit()
    {
         FlurryAgent.Instance.logEvent("End Of Session");
         FlurryAgent.Instance.onEndSession(); 
    }

    void LikeUS()
    {
        Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
    }

	// Update is called once per frame
	void Update () {
		// Escape is the Android back button. exitClassObject is created only on Android, which
		// this check matches.
		if (Input.GetKeyDown (KeyCode.Escape)&& Application.platform==RuntimePlatform.Android) {
			AdMob.showInterstitial();
			exitClassObject.Call("ShowExitDialog");
		}
		Ray ray = this.camera.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast(ray,out hit))
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(hit.collider.gameObject==PlayButton&&!isDisable)
				{
					audio.PlayOneShot(Click);
				    Application.LoadLevel(1);
					}
				if(hit.collider.gameObject==FeedBack&&!isDisable)
				{
					audio.PlayOneShot(Click);
                    AndroidJavaObject emaildialog;
                    AndroidJavaClass emailClass = new AndroidJavaClass("com.fenrevel.emailcompose.EmailActivity");
                    emaildialog = emailClass.CallStatic<AndroidJavaObject>("instance");
                    emaildialog.Call("sendEmail",AdNetworkID_Android.EMAIL_SUBJECT,AdNetworkID_Android.PACKAGE_NAME,AdNetworkID_Android.EMAIL_VERSION,AdNetworkID_Android.EMAIL_ID);
					
				}
				if(hit.collider.gameObject==MoreApps&&!isDisable)
				{
					audio.PlayOneShot(Click);
					Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
				}
                if (hit.collider.gameObject == yes)
                {
                    rateUsDialoge.SetActive(false);
                    audio.PlayOneShot(Click);
                    LikeUS();
                    // Storing 3 ends the prompt for good: the level scene's increment runs only
                    // below 2, and the prompt needs exactly 2.
                    PlayerPrefs.SetInt("rateus", 3);
                    isDisable = false;
                }
                if (hit.collider.gameObject == NoButton)
                {
                    rateUsDialoge.SetActive(false);
                    audio.PlayOneShot(Click);
                    // Declining leaves the counter at 0, so the prompt returns after two more
                    // returns from a level.
                    isDisable = false;
                }
			    
			}
		}
	}
}
