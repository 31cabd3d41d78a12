/*
 * Runs a timed mission's UI flow: Update counts timer down each frame and shows it as
 * minutes:seconds, failing the mission when it reaches zero, while AllPannelButtons routes UI
 * button codes to pause, resume, retry, home, settings and control-mode changes. Another script
 * ends a mission by setting complte, which makes Update start the Pannel coroutine; Pannel unlocks
 * the next mission through LockedLevels, waits four seconds and shows the complete panel. The
 * private adBool lets only one of the fail and complete outcomes fire: Start sets it and either
 * outcome clears it. Each outcome freezes play by setting Time.timeScale to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    //Pannel Buttons
    public GameObject Btnpause;

    public GameObject PausePannel;
    public GameObject resume;
    public GameObject retry;
    public GameObject home;

    public GameObject BtnSettings;
    public GameObject SettingsPannel;
    public GameObject Steering;
    public GameObject Tilt;
    public GameObject DefaultControls;

    public GameObject KGFMap;

    public GameObject Controls;
    public GameObject MobileSingleStickControl;

    //Complete Pannel.
    public GameObject completePannel;

    //Timer element
    public float timer;

    //timer text
    public Text timerText;

    //Fail Pannel
    public GameObject failPannel;

    /// <summary>
    /// Public so other scripts can end the mission; only true is meant to be written here, since
    /// Update resets it to false.
    /// </summary>
    public bool complte;

    public GameObject Lights;

    /// <summary>
    /// Health display; hidden on pause, fail and completion, and shown again on resume only in
    /// Mission4 and Mission8.
    /// </summary>
    public GameObject hlth;

    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale is global and keeps its value across scene loads, so a scene entered from
        // a frozen panel would otherwise start paused.
        Time.timeScale = 1.0f;
        // Arms the timeout fail branch in Update for this attempt.
        adBool = true;
        PausePannel.SetActive(false);
        KGFMap.SetActive(true);
        Controls.SetActive(true);
    }

    /// <summary>
    /// Dispatches a short code from a UI button: p pause, ru resume, re retry, h home, set open
    /// settings, and st, t and d pick a steering mode. The codes all differ, so at most one branch
    /// runs, and an unknown or null code does nothing.
    /// </summary>
    public void AllPannelButtons(string btn)
    {
        if (btn == "p")
        {
            PausePannel.SetActive(true);

            ExternalAndroidController.Inter.ObAd("yuansheng");
            Debug.Log("加原生插屏");

            KGFMap.SetActive(false);
            Controls.SetActive(false);
            hlth.SetActive(false);
            // With timeScale 0, Time.deltaTime is 0, so the countdown in Update stops while
            // paused.
            Time.timeScale = 0;
            if (adBool == true)
            {
            }
        }
        if (btn == "ru")
        {
            PausePannel.SetActive(false);
            KGFMap.SetActive(true);
            Controls.SetActive(true);
            // Only these two missions show the health display, so resuming anywhere else leaves it
            // hidden.
            if (SceneManager.GetActiveScene().name == "Mission4" || SceneManager.GetActiveScene().name == "Mission8")
            {
                hlth.SetActive(true);
            }
            Time.timeScale = 1;
        }
        if (btn == "re")
        {
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevel);
            KGFMap.SetActive(true);
            Controls.SetActive(true);
        }
        if (btn == "h")
        {
            // Static flag read by MainMenu.Start; with it set, the menu scene shows its loading
            // panel for five seconds before the main panel.
            MainMenu.menuClicked = true;

            SceneManager.LoadScene("_MainMenu");

            KGFMap.SetActive(false);
            Controls.SetActive(false);
            Time.timeScale = 1;
        }
        if (btn == "set")
        {

            SettingsPannel.SetActive(true);
            KGFMap.SetActive(false);
            Controls.SetActive(false);
            MobileSingleStickControl.SetActive(false);
            Time.timeScale = 0;
            if (adBool == true)
            {
            }
        }
        if (btn == "st")
        {
            // st turns on steering-wheel steering and t accelerometer steering, while d clears
            // both flags; each then closes the settings panel and unpauses.
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            SettingsPannel.SetActive(false);
            KGFMap.SetActive(true);
            Controls.SetActive(true);
            Time.timeScale = 1;
        }

        if (btn == "t")
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = true;
            SettingsPannel.SetActive(false);
            KGFMap.SetActive(true);
            Controls.SetActive(true);
            Time.timeScale = 1;
        }

        if (btn == "d")
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            SettingsPannel.SetActive(false);
            KGFMap.SetActive(true);
            Controls.SetActive(true);
            Time.timeScale = 1;
        }

    }

    public void nextLevel()
    {
        SceneManager.LoadScene("_LevelSelection");
    }

    private bool adBool;
    // Update is called once per frame
    public void Update()
    {
        // Runs every frame, even after the timer passes zero; at timeScale 0 deltaTime is 0, so a
        // frozen mission's timer stays put.
        timer -= Time.deltaTime;
         
        // complte is set from outside, for example by HealthBar. It is cleared at once so the
        // coroutine starts only once per signal. Clearing adBool keeps the timer from failing the
        // mission during the complete panel's wait.
        if (complte)
        {
         
            // This check comes before the timeout check, so if both happen in one frame the
            // completion wins.
            StartCoroutine(Pannel());
            complte = false;
            adBool = false;
        }

        // Once the timer reaches zero this branch runs a single time, as it clears adBool, so the
        // ad is called once.
        if (timer <= 0.0f && adBool)
        {
            failPannel.SetActive(true);
            ExternalAndroidController.Inter.ObAd("yuansheng");
            Debug.Log("加原生插屏");
            MobileSingleStickControl.SetActive(false);
            Lights.SetActive(false);
            KGFMap.SetActive(false);
            Controls.SetActive(false);
            hlth.SetActive(false);
            Time.timeScale = 0.0f;
            if (adBool == true)
            {
                adBool = false;
            }
        }

        // The cast applies to timer alone, and integer division and remainder then split it: timer
        // 125.7 gives 125, so minute 2 and second 5, shown as 2:5 with no zero padding.
        string minute = ("" + (int)timer / 60);
        string second = ("" + (int)timer % 60);

        timerText.text = minute + ":" + second;
    }


    //Complete Pannel
    public IEnumerator Pannel()
    {
        LockedLevels();
        // WaitForSeconds runs on scaled time, so a pause during these four seconds extends the
        // wait. LockedLevels runs first, so the unlock is saved even if the player leaves during
        // the wait.
        yield return new WaitForSeconds(4.0f);
        completePannel.SetActive(true);
        ExternalAndroidController.Inter.ObAd("yuansheng");
        Debug.Log("加原生插屏");
        Lights.SetActive(false);
        KGFMap.SetActive(false);
        hlth.SetActive(false);
        Time.timeScale = 0.0f;
        if (adBool == true)
        {
        }

    }

    /// <summary>
    /// Marks the mission after the current scene as unlocked by writing 1 under its name in
    /// PlayerPrefs: in Mission3 it writes Mission4. Scene names outside Mission1 to Mission9 write
    /// nothing.
    /// </summary>
    public void LockedLevels()
    {
        if (Application.loadedLevelName == "Mission1")
        {
            PlayerPrefs.SetInt("Mission2", 1);
        }
        if (Application.loadedLevelName == "Mission2")
        {
            PlayerPrefs.SetInt("Mission3", 1);
        }
        if (Application.loadedLevelName == "Mission3")
        {
            PlayerPrefs.SetInt("Mission4", 1);
        }
        if (Application.loadedLevelName == "Mission4")
        {
            PlayerPrefs.SetInt("Mission5", 1);
        }
        if (Application.loadedLevelName == "Mission5")
        {
            PlayerPrefs.SetInt("Mission6", 1);
        }
        if (Application.loadedLevelName == "Mission6")
        {
            PlayerPrefs.SetInt("Mission7", 1);
        }
        if (Application.loadedLevelName == "Mission7")
        {
            PlayerPrefs.SetInt("Mission8", 1);
        }
        if (Application.loadedLevelName == "Mission8")
        {
            PlayerPrefs.SetInt("Mission9", 1);
        }
        if (Application.loadedLevelName == "Mission9")
        {
            PlayerPrefs.SetInt("Mission10", 1);
        }
    }
}
