/*
 * Fails the mission when this object enters a trigger tagged ReachedEnemy: the fail panel appears,
 * the controls and map are hidden, and time is frozen.
 */
using UnityEngine;

public class ReachedEnemy : MonoBehaviour
{
    public GameObject failPannel;

    public GameObject Controls;

    public GameObject KGFMap;
    private bool adBool;

    // Start is called before the first frame update
    void Start()
    {
        adBool = true;
        // Undoes a timeScale of 0 carried over from an earlier scene.
        Time.timeScale = 1.0f;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ReachedEnemy")
        {
            failPannel.SetActive(true);
            Controls.SetActive(false);
            KGFMap.SetActive(false);
            Time.timeScale = 0.0f;
            if (adBool == true)
            {
            }
        }

      }
}
