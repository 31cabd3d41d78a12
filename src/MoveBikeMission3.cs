/*
 * Drives one fleeing bike. Once PlayerCar comes within 60 units of EnemyBike, go enables the
 * animator and sets a three seconds later, after which Update moves this object along world -z at
 * speed units per second. A Player collision plays the Fall animation, stops the movement and
 * starts pannel, which unlocks the next mission and shows the complete panel three seconds later.
 * Entering any trigger shows the fail panel instead.
 */
using System.Collections;
using UnityEngine;

public class MoveBikeMission3 : MonoBehaviour
{
    UnityEngine.AI.NavMeshAgent agent;
    public Transform targetPosition;
    public int speed;
    /// <summary>
    /// Movement switch; it is public, so it can also be set in the Inspector to move from the
    /// start.
    /// </summary>
    public bool a;

    /// <summary>
    /// True until the 60-unit check first passes, so go starts only once.
    /// </summary>
    bool once;

    public Transform PlayerCar;
    public Transform EnemyBike;

    public GameObject CompletePannel;
    public GameObject FailPannel;

    public GameObject Lights;

    public GameObject KGFMap; private bool adBool;

    Animator anim;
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
        // Measured between the assigned PlayerCar and EnemyBike transforms, not from this object's
        // own position.
        float distance = Vector3.Distance(PlayerCar.transform.position, EnemyBike.transform.position);

        if (a == true)
        {
            // Moves along world z whatever the rotation: at speed 20 and a 0.02 s frame, the step
            // is 0.4 units.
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

    }

    public IEnumerator go()
    {
        anim.enabled = true;
        yield return new WaitForSeconds(3.0f);
        a = true;
    }




    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Player")
        {
            anim.SetBool("Fall", true);
            a = false;
            StartCoroutine(pannel());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // No tag is checked, so any trigger collider this object enters fails the mission.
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
        // Waits in scaled time, and runs after LockedLevels so the unlock is saved before the
        // panel appears.
        yield return new WaitForSeconds(3);
        CompletePannel.SetActive(true);
        Lights.SetActive(false);
        KGFMap.SetActive(false);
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
