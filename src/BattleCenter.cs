using UnityEngine;

public class BattleCenter : MonoBehaviour
{
   


   /// <summary>
   /// Inspector flag only; this class has no behaviour of its own.
   /// </summary>
   public bool FixedFloor = true;


	// Use this for initialization
	void Start ()
    {
		
	}
	
	
}
