/*
 * Wakes enemy AI by distance to PoliceCar: EnemyCar's RCC_AICarController is enabled within 50
 * units and EnemyTruck's within 400, and nothing here disables them again. A collision with a
 * Truck-tagged object fails the mission, hides the controls and map, and freezes time.
 */
using UnityEngine;

public class Hit_A_Truck : MonoBehaviour
{
    // Start is called before the first frame update

    public GameObject PoliceCar;
    public GameObject EnemyCar;

    public GameObject EnemyTruck;

    public GameObject FailPannel;

    public GameObject Controls;

    public GameObject KGFMAp;
    void Start()
    {
        Time.timeScale = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(PoliceCar.transform.position, EnemyCar.transform.position) < 50.0f)
        {
            EnemyCar.GetComponent<RCC_AICarController>().enabled = true;
        }

        if (Vector3.Distance(PoliceCar.transform.position, EnemyTruck.transform.position) < 400.0f)
        {
            EnemyTruck.GetComponent<RCC_AICarController>().enabled = true;
        }
    }

    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Truck")
        {
            FailPannel.SetActive(true);
            Controls.SetActive(false);
            KGFMAp.SetActive(false);
            Time.timeScale = 0.0f;
        }
    }
}
