/*
 * Moves one of several bikers that share the static bikes count. Each biker starts once PlayerCar
 * comes within 60 units of EnemyBike: the animator is enabled and, three seconds later, Update
 * slides it along world -z at speed units per second. A first Player collision knocks it down and
 * adds one to bikes. When bikes exceeds 1, that is after two knockdowns, Update on every instance
 * starts pannel, which unlocks the next mission, waits three seconds and shows the complete panel.
 * Entering any trigger shows the fail panel.
 */
using System.Collections;
using UnityEngine;

public class MoveBiker : MonoBehaviour
{
    UnityEngine.AI.NavMeshAgent agent;
    public Transform targetPosition;
    public int speed;
    public bool a;
    /// <summary>
    /// Static, so all bikers in the scene share one count and the value outlives scene loads.
    /// </summary>
    public static int bikes;
    bool once;
    bool fallen;

    public GameObject Lights;
    public GameObject KGFMap;

    public Transform PlayerCar;
    public Transform EnemyBike;

    public GameObject CompletePannel;
    public GameObject FailPannel;

    public GameObject controls;
    Animator anim;
    private bool adBool;

    void Awake()
    {
        // Each instance resets the count when the scene loads, so a retried mission does not start
        // with the previous attempt's knockdowns.
        bikes = 0;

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
        // Distance is taken between PlayerCar and EnemyBike, not from this object's position.
        float distance = Vector3.Distance(PlayerCar.transform.position, EnemyBike.transform.position);

        if (a == true)
        {
            // Moves along world z only: with speed 15 and a 0.02 s frame, the biker moves 0.3
            // units.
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

        // Every biker's Update sees the shared count, so completion does not depend on which biker
        // was hit last.
        if (bikes > 1)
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
            // Only the first Player collision counts, so each biker is knocked down once.
            fallen = true;
            bikes = bikes + 1;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        FailPannel.SetActive(true);
        KGFMap.SetActive(false);
        Time.timeScale = 0.0f;
        if (adBool == true)
        {
        }
    }





    IEnumerator pannel()
    {
        LockedLevels();
        yield return new WaitForSeconds(3);
        CompletePannel.SetActive(true);
        Lights.SetActive(false);
        KGFMap.SetActive(false);
        controls.SetActive(false);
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
