/*
 * Destroys the assigned road object as soon as the player enters this trigger.
 */
using UnityEngine;

public class delete_prev_road : MonoBehaviour {

	public GameObject road;	

	void OnTriggerEnter (Collider other) {
		
		if(other.gameObject.tag == "Player"){
			
			Destroy(road);

		}
		
	}

}
