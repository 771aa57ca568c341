using UnityEngine;

public class delete_prev_road : MonoBehaviour {

	public GameObject road;	

	/// <summary>
	/// Only a collider tagged Player removes the road; others are ignored.
	/// </summary>
	void OnTriggerEnter (Collider car2) {
		
		if(car2.gameObject.tag == "Player"){
			
			Destroy(road);

		}
		
	}

}
