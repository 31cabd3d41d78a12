using UnityEngine;

// Only works with Damage Manager scripts. You can add HP to any vehicles by using this class.
public class HealActive : MonoBehaviour
{

    // HP count which will filled.
    public int HPFill = 100;


	// Use this for initialization
	void Start()
    {

	}
	

   // No need to explain. It's Unity's own function.
    void OnTriggerEnter(Collider other)
    {

        // Get collider and find the DamageManager component.
        DamageManager DM = other.gameObject.GetComponent<DamageManager>();

        // If Damage Manager found, increase HP with the variable.
        if (DM)
            DM.HP = DM.HP + HPFill;

    }




}
