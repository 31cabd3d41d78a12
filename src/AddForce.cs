using UnityEngine;

// This class is used to add force or torque to a rigidbody when instantiated.
public class AddForce : MonoBehaviour
{

    /// <summary>
    /// With RandomForce set, each axis is replaced by a random value between minus and plus itself,
    /// so x = 5 gives -5 to 5.
    /// </summary>
    public Vector3 Force;                       // Force vector (not magnitude)
    public bool RandomForce;                    // Are we using random force ?

    /// <summary>
    /// Applied once in Start; with RandomTurque set, each axis is drawn the same way as Force.
    /// </summary>
    public Vector3 TurqueForce;                 // Turque vector (not magnitude)
    public bool RandomTurque;                   // Are we using random turque ?


	// Use this for initialization
	void  Start(){

        // If no rigidbody component found, return.
        if (!GetComponent<Rigidbody>())
            return;

            // Generate random force.
            if (RandomForce)
                Force = new Vector3(Random.Range(-Force.x, Force.x), Random.Range(-Force.y, Force.y), Random.Range(-Force.z, Force.z));

            // Add force.
            GetComponent<Rigidbody>().AddForce(Force);

            // Generate random turque.
            if (RandomTurque)
                TurqueForce = new Vector3(Random.Range(-TurqueForce.x, TurqueForce.x), Random.Range(-TurqueForce.y, TurqueForce.y), Random.Range(-TurqueForce.z, TurqueForce.z));

            // Add turque.
            GetComponent<Rigidbody>().AddTorque(TurqueForce);

    }


}
