/*
 * Moves a traffic car along z at 13 units per second, in the direction set by SIDE. It switches
 * the car's lights by game hour and destroys the car when it hits another traffic car or falls 100
 * units behind the camera.
 */
using UnityEngine;

public class move_car : MonoBehaviour {
	

	public GameObject LIGHTS;
	
	public int SIDE;

	void Awake () {
		
		if(SIDE == 0){
			
			gameObject.transform.localRotation = new Quaternion(0,180,0,0);
			
		}

	}
	
	void OnCollisionEnter (Collision other) {
		
		if(other.gameObject.tag == "TrafficCar"){
			
			Destroy(gameObject);
		}
		
		// The player's hit is counted by GAME, which takes a life for it.
		if(other.gameObject.tag == "Player"){
			
			GAME.COLLISION = 1;
		}
	}
	
	
	void LateUpdate () {
		
		// The lights and distance checks run only on every 90th frame.
		if(Time.frameCount % 90 == 0){
			
			if(GAME.HOUR > 5 && GAME.HOUR < 18){
				
				LIGHTS.SetActive(false);
				
			} else {
				
				LIGHTS.SetActive(true);
				
			}
			
			if(gameObject.transform.position.z < Camera.main.transform.position.z - 100){
				
				Destroy(gameObject);
				
			}
			
		}
		
		if(SIDE == 0){
			
		transform.localPosition += new Vector3(0, 0, Time.deltaTime*13);
		
		} else {
			
		transform.localPosition += new Vector3(0, 0, -Time.deltaTime*13);
		
		}
	
	}
}
