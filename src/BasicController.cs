using UnityEngine;

// Basic class to fly in the selected scene view.
public class BasicController : MonoBehaviour
{






	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {

        // If keyboard W pressed.
        if (Input.GetKey(KeyCode.W))
            transform.position += new Vector3(0f, 0f, 1f);

        // Moves one unit per frame, not per second, so speed depends on frame rate. A moves toward
        // +x and D toward -x.
        if (Input.GetKey(KeyCode.A))
            transform.position += new Vector3(1f, 0f, 0f);

        if (Input.GetKey(KeyCode.S))
            transform.position += new Vector3(0f, 0f, -1f);

        if (Input.GetKey(KeyCode.D))
            transform.position += new Vector3(-1f, 0f, 0f);

        // Q raises and E lowers along world y.
        if (Input.GetKey(KeyCode.Q))
            transform.position += new Vector3(0f, 1f, 0f);

        if (Input.GetKey(KeyCode.E))
            transform.position += new Vector3(0f, -1f, 0f);

       

	}






}
