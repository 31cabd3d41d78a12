/*
 * Counts a level timer down each frame and shows it as minutes and seconds. At zero it shows the
 * fail panel, hides the map and exit button, and freezes game time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Finishlevel : MonoBehaviour
{
    public float timer;
    public Text timerText;
    public GameObject failPannel;
    public GameObject KGFMap;
    public GameObject outBtn;

    void Start()
    {
        Time.timeScale = 1;
        KGFMap.SetActive(true);
        outBtn.SetActive(true);

    }
    public void Update(){
        timer-= Time.deltaTime;

        if(timer <= 0){
            failPannel.SetActive(true);
            KGFMap.SetActive(false);
            outBtn.SetActive(false);
            Time.timeScale = 0;
        }
        

        // Truncates to whole seconds, so 125.7 shows as 2:5, with no zero padding.
        string minutes = ((int)timer/60).ToString();
        string seconds = ((int)timer%60).ToString();

        timerText.text = minutes +":"+ seconds;
    }
}
