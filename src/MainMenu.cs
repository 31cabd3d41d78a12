/*
 * Runs the main menu scene. Awake calls ExternalAndroidController.Inter.Init, which comes before
 * the ObAd calls in Start. When the static menuClicked is set, as GameManager's home button does,
 * Update shows the loading panel while the five-second timer runs and then the main panel;
 * otherwise Start shows the main panel at once.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Start overwrites timer with 5 and Loadin with true, so Inspector values have no effect.
    /// </summary>
    public float timer; public bool Loadin;
    public static bool menuClicked;
    public GameObject MainPanel;
    public GameObject PannelLoading;
    private bool adBool;

   void Awake()
    {
        ExternalAndroidController.Inter.Init();
        Debug.Log("广告初始化");
    }

    // Start is called before the first frame update
    void Start()
    {
        ExternalAndroidController.Inter.ObAd("yuansheng");
        Debug.Log("加原生插屏");
        ExternalAndroidController.Inter.ObAd("Banner");
        Debug.Log("加Banner广告");
        Time.timeScale = 1.0f;
        adBool = true;
        timer = 5.0f; Loadin = true;
        if (menuClicked == false)
        {
            LoadMain();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Without menuClicked the timer never moves off 5, so the branch below never runs.
        if (timer > 0.0f && menuClicked == true)
        {
            timer -= Time.deltaTime;
            PannelLoading.SetActive(true);
            if (adBool == true)
            {
            }
        }

        if (timer <= 0.0f && Loadin == true)
        {
          
            PannelLoading.SetActive(false);
            MainPanel.SetActive(true);

            // Cleared so this branch, and LoadMain with it, runs only once.
            Loadin = false;
            LoadMain();
        }
    }

    void LoadMain()
    {
        PannelLoading.SetActive(false);
        menuClicked = false;
        MainPanel.SetActive(true);
    }
    public void btnPlay()
    {

        Application.LoadLevel("_LevelSelection");
        ExternalAndroidController.Inter.ObAd("Banner");
        Debug.Log("btnplay删除Banner广告");
        ExternalAndroidController.Inter.ObAd("yuansheng");
        Debug.Log("加原生插屏");
    }

    public void Rateus()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.policecarsim");
    }


    public void PrivacyPolicy()
    {

        Application.OpenURL("https://studio.example/p/privacy-policy.html");
    }

    public void MoreGames()
    {


        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }
}
