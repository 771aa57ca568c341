using UnityEngine;

public class road_end : MonoBehaviour {
	
	float player_left;
	
	/// <summary>
	/// Sets player_left when the player's collider leaves this trigger.
	/// </summary>
	void OnTriggerExit (Collider other) {
		
		if(other.gameObject.tag == "Player"){		
			
			player_left = 1;
			
		}
		
	}
}
