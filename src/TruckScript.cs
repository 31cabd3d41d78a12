/*
 * Runs an enemy-car chase. The car's AI stays off until the player is within 800 units. A player
 * collision ends it with an effect, a dummy car and the complete panel. A ReachedEnemy trigger
 * fails the level, and a Switch trigger alternates the two cameras.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TruckScript : MonoBehaviour
{

	public GameObject player;
	public GameObject enemyCar;
	public GameObject CompletePannel;
	public GameObject FailPannel;
	public GameObject Controls;
	public GameObject KGFMap;
	public GameObject Effect;
	public GameObject dummyCar;
	public GameObject CamSwitch;
	public GameObject truckCamera;
	public GameObject reachedPanel;
	public GameObject compPanel;
	bool adBool;
    // Start is called before the first frame update
    void Start()
    {
		adBool = true;
		Time.timeScale = 1;
		enemyCar.GetComponent<RCC_AICarController>().enabled = false;

		CamSwitch.SetActive(false);
		truckCamera.SetActive(false);
		reachedPanel.SetActive(false);
		compPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(player.transform.position, enemyCar.transform.position) < 800)
		{
        // This is set again every frame while in range, and nothing turns it off.
        enemyCar.GetComponent<RCC_AICarController>().enabled = true;
		}
    }

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player") {

			StartCoroutine(Pannel());


		}
		
	}
	IEnumerator Pannel()
	{
		Instantiate(Effect, transform.position, transform.rotation);
		Instantiate(dummyCar, transform.position, transform.rotation);
    	Destroy(GetComponentInParent<RCC_CarControllerV3>().gameObject);
		FindObjectOfType<GameManager>().complte = true;

       
        
        Controls.SetActive(false);

		// WaitForSeconds uses scaled time, and timeScale is still 1 here, so the panel appears
		// three seconds after the hit. Time freezes only after that.
		yield return new WaitForSeconds(3);
		CompletePannel.SetActive(true);
		KGFMap.SetActive(false);
		Time.timeScale = 0;

		

	}
	void OnTriggerEnter(Collider other) 
    {
		if (other.gameObject.tag == "ReachedEnemy")
		{
		StartCoroutine(reachEnemy());
		}
		if (other.gameObject.tag == "Switch") 
		{
		StartCoroutine(switchcam());
		}
	}
	IEnumerator reachEnemy()
	{
		reachedPanel.SetActive(true);
		// The reached panel shows for one second before the fail panel replaces it.
		yield return new WaitForSeconds(1);
		reachedPanel.SetActive(false);
		FailPannel.SetActive(true);
        Controls.SetActive(false);
		Time.timeScale = 0;
	}
	/// <summary>
	/// Over six seconds the view goes truck camera, then CamSwitch, then truck camera again, and it
	/// ends on CamSwitch.
	/// </summary>
	IEnumerator switchcam()
	{
		truckCamera.SetActive(true);
		yield return new WaitForSeconds(2);
		truckCamera.SetActive(false);
		CamSwitch.SetActive(true);
		yield return new WaitForSeconds(2);
		truckCamera.SetActive(true);
		CamSwitch.SetActive(false);
		yield return new WaitForSeconds(2);
		truckCamera.SetActive(false);
		CamSwitch.SetActive(true);
	}
}
