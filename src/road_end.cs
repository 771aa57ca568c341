using UnityEngine;

public class road_end : MonoBehaviour {
	
	float g;
	
	/// <summary>
	/// Sets g when the player's collider leaves this trigger.
	/// </summary>
	void OnTriggerExit (Collider other) {
		
		if(other.gameObject.tag == "Player"){		
			
			g = 1;
			
		}
		
	}
}
