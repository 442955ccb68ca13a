/*
 * Drives the results screen after a run. Start reads the outcome and run stats that earlier scenes
 * stored in PlayerPrefs, shows the matching panel, adds this run's earning to the saved total and
 * fills the text fields. Each outcome starts one or two coroutines that slide and punch its panel
 * pieces in at half-second steps. The button handlers show the loading object, call an AdsLoader
 * method and load the Garage or Game Play scene through bl_SceneLoader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public GameObject crash, timeUp, levelComplete, loading, nextButton, restart,rateUs;
    public Text totalEarningTxt, timeTxt, fuel, distanceCovered;
    /// <summary>
    /// levelpref caches the Level pref at Awake; totalEarning holds the saved total plus this run's
    /// earning.
    /// </summary>
    int totalEarning, levelpref;
    public AudioSource source, musicSource;
    public AudioClip clip;
    public static VehicleInfo vehicleInfo_Obj;


    [Header("Lean Tween Comp")]
    public GameObject shine;
    public GameObject midshine, mideshine, earn, time, header, home, restartTween, next;


    [Header("Lean Tween Fail")]
    public GameObject f_shine;
    public GameObject f_midshine, f_mideshine, f_earn, f_time, f_header;

    [Header("Lean Tween Time")]
    public GameObject t_shine;
    public GameObject t_midshine, t_mideshine, t_earn, t_time, t_header;


    private void Awake()
    {
        // The animation coroutines wait with WaitForSeconds, which follows scaled time, so a time
        // scale of 1 keeps them moving; the tweens themselves ignore time scale.
        Time.timeScale = 1;
        levelpref = PlayerPrefs.GetInt("Level");

        vehicleInfo_Obj = new VehicleInfo();
      
    }
    void Start()
    {
        // Stops the device screen from dimming or sleeping.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The GameOver pref holds the outcome; the three checks are independent, and any other
        // value shows no panel but still fills the stats below.
        if (PlayerPrefs.GetString("GameOver") == "LevelComplete")
        {
            StartCoroutine(OnAnim());
            // Unlocks only when the level just won is the highest unlocked one and a next level
            // exists, so replaying an earlier level leaves progress alone. For example, Level 4
            // with UnlockedLevel 4 stores 5; level 10 is the last.
            if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level") && PlayerPrefs.GetInt("Level") < 10)
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }
            levelComplete.SetActive(true);

            // Level 10 is the last, so there the next button is made non-interactive and its
            // BubbleFast effect stopped.
            if (PlayerPrefs.GetInt("Level") < 10)
            {
                nextButton.GetComponent<BubbleFast>().enabled = true;
                nextButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                nextButton.GetComponent<BubbleFast>().enabled = false;
                nextButton.GetComponent<Button>().interactable = false;
            }
            // The rate prompt appears only after completing levels 1, 3, 6 or 9.
            if (levelpref == 1 || levelpref == 3 || levelpref == 6 || levelpref == 9)
            {
                rateUs.SetActive(true);
            }
        }
        // A time-up runs both the time and fail animations at once; both slide in the same
        // restart, home and next buttons.
        if (PlayerPrefs.GetString("GameOver") == "TimeUp")
        {
            restart.GetComponent<BubbleFast>().enabled = true;
            StartCoroutine(OnAnimtime());
            StartCoroutine(OnAnimfail());
            timeUp.SetActive(true);
        }
        if (PlayerPrefs.GetString("GameOver") == "Crash")
        {
            print("failed");
            crash.SetActive(true);
            restart.GetComponent<BubbleFast>().enabled = true;
            StartCoroutine(OnAnimfail());

        }

        // Earning is added to TotalEarning each time this scene starts, whatever the outcome; for
        // example a total of 500 and a run earning of 120 saves 620.
        totalEarning = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");
        PlayerPrefs.SetInt("TotalEarning", totalEarning);
        // Values are shown as stored in prefs with no formatting or unit conversion, and the fuel
        // text is fixed.
        timeTxt.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
        totalEarningTxt.text = " $ " + PlayerPrefs.GetInt("Earning");
        distanceCovered.text = PlayerPrefs.GetInt("Distance") + " M";
        fuel.text = "30 ltr";
    }

    // Update is called once per frame
    void Update()
    {
        // The back key plays the click and goes to the Garage scene without showing the loading
        // object or calling an ad method.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickFun();
            bl_SceneLoader._instance.LoadLevel("Garage");
        }
    }

    public void ClickFun()
    {
        musicSource.PlayOneShot(clip, 1f);
    }
    /// <summary>
    /// Next plays no click; it sets the unlock and ShowRateUsPanel prefs to 1 and requests the
    /// Garage load before calling the ad method.
    /// </summary>
    public void NextBtnFun()
    {
        loading.SetActive(true);
        PlayerPrefs.SetInt("unlock", 1);
        bl_SceneLoader._instance.LoadLevel("Garage");
        AdsLoader.instance.GameOverNext_Ads();
        PlayerPrefs.SetInt("ShowRateUsPanel", 1);
    }

    /// <summary>
    /// Restart reloads the Game Play scene and leaves the GameOver and Level prefs as they are.
    /// </summary>
    public void RestartBtnFun()
    {
        ClickFun();
        loading.SetActive(true);
        AdsLoader.instance.GameOverRestart_Ads();
        bl_SceneLoader._instance.LoadLevel("Game Play");
    }

    /// <summary>
    /// Home differs from Next by playing the click, calling the ad method before the load and not
    /// setting ShowRateUsPanel.
    /// </summary>
    public void HomeBtnFun()
    {
        ClickFun();
        loading.SetActive(true);
        PlayerPrefs.SetInt("unlock", 1);
        AdsLoader.instance.GameOverHome_Ads();
        bl_SceneLoader._instance.LoadLevel("Garage");
    }



    /// <summary>
    /// About 3 seconds in all: every 0.5 s the next step runs, spring-moving pieces to position
    /// zero over 0.4 s or activating a label and punching its first child by 1.5.
    /// </summary>
    IEnumerator OnAnim()
    {
        yield return new WaitForSeconds(.5f);
        LeanTween.move(header.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        yield return new WaitForSeconds(.5f);
        LeanTween.move(midshine.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        LeanTween.move(mideshine.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        yield return new WaitForSeconds(.5f);
        LeanTween.move(shine.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);

        yield return new WaitForSeconds(.5f);
        earn.SetActive(true);
        iTween.PunchScale(earn.transform.GetChild(0).gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1f));

        yield return new WaitForSeconds(.5f);
        time.SetActive(true);
        iTween.PunchScale(time.transform.GetChild(0).gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1f));


        yield return new WaitForSeconds(.5f);
        LeanTween.move(restart.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        LeanTween.move(home.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        LeanTween.move(next.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
    }

    /// <summary>
    /// Same timing as OnAnim with the f_ pieces; Crash runs it alone and TimeUp runs it together
    /// with OnAnimtime.
    /// </summary>
    IEnumerator OnAnimfail()
    {
        print("fail");
        yield return new WaitForSeconds(.5f);
        LeanTween.move(f_header.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        yield return new WaitForSeconds(.5f);
        LeanTween.move(f_midshine.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        LeanTween.move(f_mideshine.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        yield return new WaitForSeconds(.5f);
        LeanTween.move(f_shine.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);

        yield return new WaitForSeconds(.5f);
        f_earn.SetActive(true);
        iTween.PunchScale(f_earn.transform.GetChild(0).gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1f));

        yield return new WaitForSeconds(.5f);
        f_time.SetActive(true);
        iTween.PunchScale(f_time.transform.GetChild(0).gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1f));


        yield return new WaitForSeconds(.5f);
        LeanTween.move(restart.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        LeanTween.move(home.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        LeanTween.move(next.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
    }

    /// <summary>
    /// Same timing as OnAnim with the t_ pieces; during TimeUp it runs beside OnAnimfail, so the
    /// shared buttons receive two identical tweens.
    /// </summary>
    IEnumerator OnAnimtime()
    {
        yield return new WaitForSeconds(.5f);
        LeanTween.move(t_header.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        yield return new WaitForSeconds(.5f);
        LeanTween.move(t_midshine.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        LeanTween.move(t_mideshine.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        yield return new WaitForSeconds(.5f);
        LeanTween.move(t_shine.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);

        yield return new WaitForSeconds(.5f);
        t_earn.SetActive(true);
        iTween.PunchScale(t_earn.transform.GetChild(0).gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1f));

        yield return new WaitForSeconds(.5f);
        t_time.SetActive(true);
        iTween.PunchScale(t_time.transform.GetChild(0).gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1f));


        yield return new WaitForSeconds(.5f);
        LeanTween.move(restart.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        LeanTween.move(home.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
        LeanTween.move(next.GetComponent<RectTransform>(), Vector3.zero, .4f).setEaseSpring().setIgnoreTimeScale(true);
    }

    /// <summary>
    /// Opens a market URL built from the app's own identifier, so no package name is hard-coded.
    /// </summary>
    public void OnRateUS()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
