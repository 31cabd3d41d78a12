/*
 * Keeps a car's health on a slider that starts at 100. Each collision with a Player-tagged object
 * takes 15 off, and at 5 or below the script spawns Effect and dummyCar in the car's place,
 * destroys the car and sets GameManager.complte.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider healthbar;
    public GameObject CompletePannel;
    public GameObject Effect;
    public GameObject dummyCar;

    public GameObject hlth;

    public GameObject lights;

    public GameObject controls;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1.0f;
        healthbar.maxValue = 100;
        healthbar.value = 100;
        hlth.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Six hits leave 10, so the seventh triggers this. Destroying the car object, which holds
        // this component, stops later Update calls.
        if (healthbar.value <= 5.0f)
        {
            Instantiate(Effect, transform.position, transform.rotation);
            Instantiate(dummyCar, transform.position, transform.rotation);
            Destroy(GetComponentInParent<RCC_CarControllerV3>().gameObject);
            FindObjectOfType<GameManager>().complte = true;
            lights.SetActive(false);
            controls.SetActive(false);
          
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            healthbar.value = healthbar.value - 15;
        }
    }
}
