/*
 * Entering a trigger tagged slow halves Time.timeScale and switches from rccCamera to
 * switchCamera; nothing here sets either back.
 */
using UnityEngine;

public class slowMe : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject switchCamera;
    public GameObject rccCamera;
    void Start()
    {
        switchCamera.SetActive(false);

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "slow")
        {
            Time.timeScale = 0.5f;
            rccCamera.SetActive(false);
            switchCamera.SetActive(true);
        }
    }
}
