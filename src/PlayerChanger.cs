/*
 * Swaps the player from car to bike two seconds after any trigger is entered. The bike and its
 * canvas are activated first, then the car, its camera and its canvas are deactivated. Repeat
 * entries only reapply the same states.
 */
using System.Collections;

using UnityEngine;

public class PlayerChanger : MonoBehaviour
{
    public GameObject bikePlayer;

    public GameObject carPlayer;

    public GameObject RccCamera;

    public GameObject CarCanvas;
    public GameObject BikeCanvas;

    // Start is called before the first frame update
    void Start()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        StartCoroutine(changePlayer());
    }

    IEnumerator changePlayer()
    {
        yield return new WaitForSeconds(2.0f);
        bikePlayer.SetActive(true);
        BikeCanvas.SetActive(true);
        carPlayer.SetActive(false);
        RccCamera.SetActive(false);
        CarCanvas.SetActive(false);
    }
}
