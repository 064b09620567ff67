/*
 * Runs a flying level from the camera object. Start resets the shared static flags, starts a timer
 * object and slides the level title sprite in and out. Update shows ring progress, declares the
 * win once every ring is passed, and routes clicks on the level's button objects. GameOverMessage
 * is the single end-of-level path for time-out (1), win (2) and crash (3): it sets isGameover,
 * pauses the timer, swaps the music and starts a coroutine that shows the result dialog after a
 * delay and freezes time. Other components read isGameover and reach Score through messages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

    /// <summary>
    /// These flags are static so other components can read them without a reference. Start resets
    /// them because static fields keep their values across scene loads.
    /// </summary>
    public static bool isPaused;
    public static bool isGameover;
    public static int[] timePerLevel;
    private RaycastHit hit;

    public Camera Hcamera;
    public GameObject Pausebutton;
    public GameObject PauseDialoge;
    public GameObject Gamedialoge;
    public GameObject ResumeButton;
    public GameObject MainMenu;
    public GameObject Restart;
    public GameObject Nextbutton;
    public GameObject RestartGameDailog;
    public GameObject Mainmenudialog;
    public Sprite ThiefEscaped;
    public Sprite civilianKilled;
    public TextMesh MoneyScore;
    public TextMesh TimeScore;
    public AudioClip TouchSound;
    public AudioClip Fail;
    public AudioClip Win;
    Timer timer;
    bool showads = false;
    GameObject Siren;
    bool sirenPlayed;
    /// <summary>
    /// Holds every AudioSource on this object. Index 1 is disabled when the level ends, so the
    /// object needs at least two.
    /// </summary>
    public AudioSource[] sirensource;

    SpriteRenderer Sp;
    public GameObject InsideCamera;
    public GameObject CameraButton;
    Vector3 StartCameraposition;
    public AudioClip Vocal;
    public AudioClip GamePlaySound;
    GameObject MapCamera;
    public static bool Timesup;
    public int TotalRings;
    public TextMesh ringsText;
    /// <summary>
    /// Score counts this up, and Update compares it with TotalRings every frame.
    /// </summary>
    int ringsPassed;
    
    void Start()
    {
        ringsPassed = 0;
        Vocal = (AudioClip)Resources.Load("Sounds/Vocal", typeof(AudioClip));
        GamePlaySound = (AudioClip)Resources.Load("Sounds/GP", typeof(AudioClip));
        transform.GetComponent<AudioSource>().playOnAwake = false;
        MapCamera = GameObject.Find("MapCamera");
        RenderSettings.fogDensity=0;
        StartCameraposition = transform.position;
        isPaused = false;
        isGameover = false;
        Timesup = false;
        CreateTimer();
        timePerLevel = new int[]{100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100};
        Siren = GameObject.Find("Siren");
        sirensource = transform.GetComponents<AudioSource>();
        MoneyScore.anchor=TextAnchor.MiddleLeft;
        TimeScore.anchor=TextAnchor.MiddleLeft;
        MoneyScore.characterSize = 13;
        TimeScore.characterSize =13;
        MoveTheLevelNumber();
        if(Application.platform==RuntimePlatform.Android)
        {
            AdMob.StopAdMob();
        } 
    }
    void MoveTheLevelNumber()
    {
        Sp = GameObject.Find("Names").GetComponent<SpriteRenderer>();
        // Level scenes start at build index 2, so scene 2 loads "Names/l1", scene 3 loads
        // "Names/l2", and so on.
        Sp.sprite = (Sprite)Resources.Load("Names/l"+(Application.loadedLevel-1),typeof(Sprite));
        // Slides the title to x = 7.06 over 2.5 s. When the tween finishes it calls MoveBack on
        // this object, which slides the title out to x = 20.9.
        iTween.MoveTo(Sp.gameObject,iTween.Hash("x",7.06f,"time",2.5f,"easetype",iTween.EaseType.easeInOutElastic,"oncomplete","MoveBack","oncompletetarget",transform.gameObject));
    }
    void MoveBack()
    {
        iTween.MoveTo(Sp.gameObject, iTween.Hash("x", 20.9f, "time", 2.5f,"easetype",iTween.EaseType.easeInOutElastic));
    }
    void LateUpdate()
    {
        
    }
    void Update()
    {
        // Score increments ringsPassed once per ring passed. The level is won when it reaches
        // TotalRings. The isGameover check keeps GameOverMessage from firing every frame.
        ringsText.text = ringsPassed + " / " + TotalRings;
        // If TotalRings is 0, this condition holds on the first frame and the level is won at
        // once.
        if (TotalRings == ringsPassed && !isGameover)
        {
            GameOverMessage(2);
        }

        // One raycast per frame goes from Hcamera through the pointer. Each button is a collider
        // compared by reference, and only a press made on this frame acts.
        Ray ray = Hcamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Pausing is refused once the level has ended, so the pause dialog can't cover the
                // result dialog.
                if (hit.collider.gameObject == Pausebutton&&!isGameover)
                {
                    GamePause();
                    if(Application.platform==RuntimePlatform.Android)
                    {
                        AdMob.StartAdMob();
                    }
                    audio.PlayOneShot(TouchSound);
                   
                }
                if (hit.collider.gameObject == Restart)
                {
                    audio.PlayOneShot(TouchSound);
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        AdMob.showInterstitial();
                    }
                    RestartGame();
                }
                if (hit.collider.gameObject ==ResumeButton)
                {
                    audio.PlayOneShot(TouchSound);
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        AdMob.StopAdMob();
                    }
                    ResumeGame();

                }
                if (hit.collider.gameObject == Nextbutton )
                {
                    audio.PlayOneShot(TouchSound);
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        LeadBoltWrapper.LoadInterstitial();
                    }
                    NextButton();

                }
                // Both main-menu buttons count toward the rate prompt before returning to the menu
                // scene.
                if (hit.collider.gameObject == MainMenu)
                {
                    audio.PlayOneShot(TouchSound);
                    RateUS();
                    MainMenuDialoge();
                }
                if (hit.collider.gameObject == Mainmenudialog)
                {
                    audio.PlayOneShot(TouchSound);
                    RateUS();
                    MainMenuDialoge();
                }
                if (hit.collider.gameObject == RestartGameDailog)
                {
                    audio.PlayOneShot(TouchSound);
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        AdMob.showInterstitial();
                    }
                    RestartGame();
                }
                // The inside view can be toggled only during active play.
                if (hit.collider.gameObject == CameraButton && !isPaused && !isGameover)
                {
                    if (InsideCamera.activeSelf)
                    {
                        InsideCamera.SetActive(false);
                    }
                    else
                    {
                        InsideCamera.SetActive(true);
                    }
                }
            }
        }

    }
    void CameraMove()
    {
        
    }
    void CreateTimer()
    {
        GameObject gameTimer = new GameObject("TimerGame");
        timer = gameTimer.AddComponent<Timer>();
        // The timer gets a duration of 100. GameOverMessage and the result coroutines pause it.
        timer.SetTimeDuration(100f);
        timer.Start();
    }
    void GamePause()
    {
        // Time.timeScale persists across scenes, so NextButton, MainMenuDialoge and RestartGame
        // each set it back to 1 before loading.
        Time.timeScale = 0;
        PauseDialoge.SetActive(true);
        Debug.Log("Called");
        isPaused = true;
    }
    void RateUS()
    {
        // The counter is capped at 2. Two returns to the menu raise it 0 → 1 → 2, and the main
        // menu shows its rate prompt at 2 and resets it to 0. Once the menu stores 3, this cap
        // keeps it at 3.
        if (PlayerPrefs.GetInt("rateus") < 2)
        {
            PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus") + 1);
        }
        PlayerPrefs.SetInt("ad_flag",2);
    }
    void NextButton()
    {
       

        
        Time.timeScale = 1;
        // Loads the next build index, which is the next level scene.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    void MainMenuDialoge()
    {
        
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }
    void ResumeGame()
    {
        PauseDialoge.SetActive(false);
        Time.timeScale = 1;
        isPaused = false;
    }
    void RestartGame()
    {
        
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// val 1 is time-out, 2 is win and 3 is crash; any other value only stops the music. showads is
    /// set in each branch and cleared below, so each call requests at most one interstitial.
    /// </summary>
    public void GameOverMessage(int val)
    {
        transform.GetComponent<AudioSource>().pitch = 1;
        audio.Stop();
        if (val == 1)
        {
            StartCoroutine(TimesUp());
            isGameover = true;
            Timesup=true;
            showads = true;
            timer.pause();
            LooseSound();
            
        }
        if (val == 2)
        {
            StartCoroutine(GameComplete());
            isGameover = true;
            showads = true;
            timer.pause();
            WinningSound();
           
        }
        if (val == 3)
        {
            StartCoroutine(CivilianKilled());
            isGameover = true;
            showads = true;
            timer.pause();
            LooseSound();
            
        }
        if (showads)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
            }
            showads = false;
        }

    }
    IEnumerator TimesUp()
    {
        // WaitForSeconds runs on scaled time, so this delay lets the end sound play before the
        // dialog appears and time is frozen.
        yield return new WaitForSeconds(2.0f);
        Debug.Log("temp");
        Gamedialoge.SetActive(true);
        Gamedialoge.GetComponent<SpriteRenderer>().sprite = ThiefEscaped;
        Nextbutton.SetActive(false);
        TimeScore.gameObject.SetActive(true);
        // Shows the stored "time" and "Score" values; a loss adds nothing to the score.
        TimeScore.text = PlayerPrefs.GetInt("time").ToString()+ " Sec";
        MoneyScore.gameObject.SetActive(true);
        MoneyScore.text = PlayerPrefs.GetInt("Score").ToString();
        Time.timeScale = 0;

    }
    IEnumerator GameComplete()
    {
        yield return new WaitForSeconds(4.0f);
        Debug.Log("temp");
        Gamedialoge.SetActive(true);
        timer.pause();
        // Unlocks the next level only when this is the furthest level reached. On scene 2 (level
        // 1) with "levels" = 1, it rises to 2. Replaying scene 2 with "levels" = 3 changes
        // nothing.
        if (PlayerPrefs.GetInt("levels") <= Application.loadedLevel - 1)
        {
            PlayerPrefs.SetInt("levels",PlayerPrefs.GetInt("levels")+ 1);
        }
        // The Next button is offered only from scenes below build index 11.
        if (Application.loadedLevel < 11)
        {
            Nextbutton.SetActive(true);
        }
        else
        {
            Nextbutton.SetActive(false);
        }
        TimeScore.gameObject.SetActive(true);
        MoneyScore.gameObject.SetActive(true);
        MoneyScore.text = ScoreCalculate().ToString();
        TimeScore.text = PlayerPrefs.GetInt("time").ToString()+" Sec";
        Time.timeScale = 0;

    }
    IEnumerator CivilianKilled()
    {
        yield return new WaitForSeconds(2.0f);
        timer.pause();
        Debug.Log("temp");
        Gamedialoge.SetActive(true);
        Gamedialoge.GetComponent<SpriteRenderer>().sprite = civilianKilled;
        Nextbutton.SetActive(false);
        TimeScore.gameObject.SetActive(true);
        TimeScore.text = PlayerPrefs.GetInt("time").ToString() + " Sec";
        MoneyScore.gameObject.SetActive(true);
        MoneyScore.text = PlayerPrefs.GetInt("Score").ToString();
        Time.timeScale = 0;
    }
    int ScoreCalculate()
    {
        // The score adds up across wins: a stored 0 becomes 1000, and a stored 2000 becomes 3000.
        int tempScore = PlayerPrefs.GetInt("Score") == 0 ? 1000 : 1000 + PlayerPrefs.GetInt("Score");
        PlayerPrefs.SetInt("Score",tempScore);
      
        return tempScore;
    }
    void WinningSound()
    {
        // Silences the second AudioSource, then plays Win on the first one, which is the source
        // that audio refers to.
        sirensource[1].enabled = false;
        transform.GetComponent<AudioSource>().clip = Win;
        audio.Play();
    }
    void LooseSound()
    {
        sirensource[1].enabled = false;
        transform.GetComponent<AudioSource>().clip = Fail;
        audio.Play();
    }
    /// <summary>
    /// Called by name through SendMessage when the player passes a ring.
    /// </summary>
    public void Score()
    {
        ringsPassed++;
    }
}
