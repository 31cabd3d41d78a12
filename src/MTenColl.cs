/*
 * Decides a chase's outcome from this object's contacts. Colliding with a Truck-tagged object
 * unlocks the next mission and shows the complete panel at once. Entering a CarReached trigger
 * shows the RobberReached message for four seconds and then the fail panel. Both outcomes hide the
 * controls and map and set Time.timeScale to 0.
 */
using System.Collections;
using UnityEngine;

public class MTenColl : MonoBehaviour
{
    public GameObject CompletePannel;

    public GameObject failPannel;

    public GameObject Controls;

    public GameObject KGFMAp;

    public GameObject RobberReached;

    private bool adBool;

    // Start is called before the first frame update
    void Start()
    {
        adBool = true;
        // Clears a zero timeScale left by a frozen panel in an earlier scene, since the value
        // persists across scene loads.
        Time.timeScale = 1.0f;
    }

    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Truck")
        {
            LockedLevels();
            CompletePannel.SetActive(true);
            Controls.SetActive(false);
            KGFMAp.SetActive(false);
            if (adBool == true)
            {
            }
            Time.timeScale = 0.0f;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CarReached")
        {
            StartCoroutine(RobberReaches());
        }
    }

    IEnumerator RobberReaches()
    {
        RobberReached.SetActive(true);
        Controls.SetActive(false);
        KGFMAp.SetActive(false);

        // This wait uses scaled time: if the Truck collision freezes time during it, the coroutine
        // does not resume and the fail panel is never shown.
        yield return new WaitForSeconds(4.0f);

        RobberReached.SetActive(false);

        failPannel.SetActive(true);
        Controls.SetActive(false);
        KGFMAp.SetActive(false);
        if (adBool == true)
        {
        }
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// Same unlock rule as GameManager.LockedLevels: the current MissionN writes 1 under
    /// MissionN+1, for N from 1 to 9.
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
