/*
 * Parks a NavMesh agent on its path to a target until the player comes within 20 units of the
 * enemy bike. A player collision unlocks the next mission, shows the complete panel, hides lights,
 * controls and map, and freezes time.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Terst : MonoBehaviour
{

    NavMeshAgent agent;
	public Transform targetPosition;
	public GameObject player;
	public GameObject enemybike;
	public GameObject CompletePannel;
	public GameObject Lights;
	public GameObject controls;
	public GameObject KgfMap;
	bool adBool;
    // Start is called before the first frame update
    void Start()
    {

		adBool = true;
        Time.timeScale = 1;
        agent = GetComponent<NavMeshAgent>();
        // Speed zero holds the agent still until Update raises it. The destination is set only
        // here and is never refreshed.
        agent.speed = 0;
		agent.SetDestination(targetPosition.position);
    }

    // Update is called once per frame
    void Update()
    {


        // Once the agent moves, its speed stays 18 even if the distance grows again, since nothing
        // lowers it.
        if (Vector3.Distance(player.transform.position, enemybike.transform.position) <20)
		{
        agent.speed = 18;
		}
    }


	void OnCollisionEnter(Collision other)
		{
			if (other.gameObject.tag == "Player") 
			{
				LockedLevels();
				CompletePannel.SetActive(true);
				Lights.SetActive(false);
				controls.SetActive(false);
				KgfMap.SetActive(false);
				Time.timeScale = 0;

			}
		}
		public void LockedLevels()
		{
			// Each mission name stores 1 under the next mission's key, so Mission9 unlocks
			// Mission10. Any other scene name stores nothing.
			if(Application.loadedLevelName == "Mission1"){
				PlayerPrefs.SetInt("Mission2",1);
			}
			if(Application.loadedLevelName == "Mission2"){
				PlayerPrefs.SetInt("Mission3",1);
			}
			if(Application.loadedLevelName == "Mission3"){
				PlayerPrefs.SetInt("Mission4",1);
			}
			if(Application.loadedLevelName == "Mission4"){
				PlayerPrefs.SetInt("Mission5",1);
			}
			if(Application.loadedLevelName == "Mission5"){
				PlayerPrefs.SetInt("Mission6",1);
			}
			if(Application.loadedLevelName == "Mission6"){
				PlayerPrefs.SetInt("Mission7",1);
			}
			if(Application.loadedLevelName == "Mission7"){
				PlayerPrefs.SetInt("Mission8",1);
			}
			if(Application.loadedLevelName == "Mission8"){
				PlayerPrefs.SetInt("Mission9",1);
			}
			if(Application.loadedLevelName == "Mission9"){
				PlayerPrefs.SetInt("Mission10",1);
			
			}
		}
}
