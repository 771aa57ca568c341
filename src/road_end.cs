using UnityEngine;

public class road_end : MonoBehaviour {
	
	float g;
	
	/// <summary>
	/// Sets g when the player's collider leaves this trigger.
	/// </summary>
	void OnTriggerExit (Collider car2) {
		
		if(car2.gameObject.tag == "Player"){		
			
			g = 1;
			
		}
		
	}
}
