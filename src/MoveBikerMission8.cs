/*
 * Moves one gang biker. When PlayerCar is within 60 units of EnemyBike the animator starts, and
 * three seconds later Update moves this object along world -z at speed units per second. A first
 * Player collision plays Fall, stops the biker and adds to gangbike. Once the count passes the
 * threshold, every instance starts pannel, which unlocks the next mission, waits three seconds and
 * shows the complete panel with the controls, map and lights hidden. Any trigger entered shows the
 * fail panel and freezes time, but leaves the map shown.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A gang of bikers shares the static gangbike count. More than 2 bikers knocked down, so 3,
/// completes the mission.
/// </summary>
public class MoveBikerMission8 : MonoBehaviour
{
    UnityEngine.AI.NavMeshAgent agent;
    public Transform targetPosition;
    public int speed;
    public bool a;

    /// <summary>
    /// Static, so the count is shared by every MoveBikerMission8 and is separate from
    /// MoveBiker.bikes.
    /// </summary>
    public static int gangbike;
    bool once;
    bool fallen;

    public GameObject Lights;

    public Transform PlayerCar;
    public Transform EnemyBike;

    public GameObject CompletePannel;
    public GameObject FailPannel;


    public GameObject controls;

    public GameObject KgfMAp;

    Animator anim;
    private bool adBool;

    void Awake()
    {
        // Reset on each scene load, since a static value would otherwise carry a retried attempt's
        // knockdowns over.
        gangbike = 0;

    }


    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1.0f;
        anim = GetComponent<Animator>();
        anim.enabled = false;
        once = true;
        CompletePannel.SetActive(false);
        FailPannel.SetActive(false);
        adBool = true;

    }

    // Update is called once per frame
    void Update()
    {
        // Uses the assigned PlayerCar and EnemyBike transforms rather than this object's position.
        float distance = Vector3.Distance(PlayerCar.transform.position, EnemyBike.transform.position);

        if (a == true)
        {
            // The step per frame is speed times deltaTime: speed 10 at 0.02 s gives 0.2 units, and
            // at timeScale 0 the step is zero.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - speed * Time.deltaTime);
        }

        if (once == true)
        {
            if (distance < 60.0f)
            {
                anim.enabled = true;
                StartCoroutine(go());
                once = false;
            }
        }

        // Checked on every instance, so the biker whose knockdown pushes the count past 2 need not
        // be the one that finishes the mission.
        if (gangbike > 2)
        {
            StartCoroutine(pannel());
        }

    }


    public IEnumerator go()
    {
        anim.enabled = true;
        yield return new WaitForSeconds(3.0f);
        a = true;
    }




    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Player" && !fallen)
        {
            anim.SetBool("Fall", true);
            a = false;
            // Only the first Player collision counts, so repeated hits on the same biker do not
            // raise the shared total.
            fallen = true;
            gangbike = gangbike + 1;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        FailPannel.SetActive(true);
        Time.timeScale = 0.0f;
        if (adBool == true)
        {
        }


    }


    IEnumerator pannel()
    {
        LockedLevels();
        // Waits in scaled time: after LockedLevels has saved the unlock, the panel appears three
        // game seconds later.
        yield return new WaitForSeconds(3);
        CompletePannel.SetActive(true);
        controls.SetActive(false);
        KgfMAp.SetActive(false);
        Lights.SetActive(false);
        Time.timeScale = 0.0f;
        if (adBool == true)
        {
        }
    }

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
