/*
 * Spins this object about its local up axis at 100 degrees per second, about 2 degrees in a 0.02 s
 * frame. Five seconds after a Player enters its trigger, the cylinder and arrow particle are
 * hidden and the view switches from RCCCamera to SwitchMyCamera.
 */
using System.Collections;
using UnityEngine;

public class rotate : MonoBehaviour
{
    public GameObject Cylnder;
    public GameObject SwitchMyCamera;
    public GameObject RCCCamera;

    public GameObject ArrowParticle;
    void Start()
    {
        Time.timeScale = 1.0f;
        Cylnder.SetActive(true);

        ArrowParticle.SetActive(true);

        SwitchMyCamera.SetActive(false);
        RCCCamera.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * (100));
    }

    IEnumerator particle()
    {
        yield return new WaitForSeconds(5.0f);
        Cylnder.SetActive(false);

        ArrowParticle.SetActive(false);

        RCCCamera.SetActive(false);

        SwitchMyCamera.SetActive(true);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            StartCoroutine(particle());

        }
    }
}
