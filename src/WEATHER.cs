/*
 * Runs a repeating rain cycle each frame: once enough dry time passes, rain starts and particle
 * emission ramps up one step at a time. After a fixed rain time it ramps back down, the sky is
 * cleared and a new dry period begins. It drives the particle emitter and audio on RAIN and the
 * TOD_Weather component on SKY.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RAIN_STATE holds the cycle state: 0 dry, 1 raining, -1 fading out.
/// </summary>
public class WEATHER : MonoBehaviour {
	
	public GameObject SKY;	
	public GameObject RAIN;

	
	private int RAIN_STATE;
	/// <summary>
	/// Counts seconds toward the next rain and is reset to a negative value afterwards, which
	/// lengthens the next dry spell.
	/// </summary>
	private float DRY_TIME;
	private float RAIN_TIME;

	private int emission;
	private float emission_timer;
	
	void Start () {

	}
	
	void LateUpdate () {
		
		DRY_TIME += Time.deltaTime;
		
		if(DRY_TIME > 70 && RAIN_STATE == 0){
			    			
			RAIN_STATE = 1;
		}
			
		
		if(RAIN_STATE == -1){
			
			RAIN_TIME = 0;
			
			// Coming down from 60 in 0.2 s steps, emission falls below 20 after about 41 steps,
			// roughly 8 s.
			if(emission < 20){
				
				RAIN.GetComponent<ParticleEmitter>().emit = false;
				
				SKY.GetComponent<TOD_Weather>().Weather = TOD_WeatherType.Clear;
				
				RAIN.GetComponent<AudioSource>().mute = true;
				
				DRY_TIME = Random.Range (-50, -120);
				
				RAIN_STATE = 0;
			}
			
			if(emission > 0){
				
			emission_timer += Time.deltaTime;
				
				if(emission_timer > 0.2f){
					
					RAIN.GetComponent<ParticleEmitter>().maxEmission = emission;
					RAIN.GetComponent<ParticleEmitter>().minEmission = emission;

					emission_timer = 0;

					emission --;

				}
			}
		}
		
		
		if(RAIN_STATE == 1){
			
			RAIN_TIME += Time.deltaTime;
			
			if(RAIN_TIME > 50){
				RAIN_STATE = -1;
			}
			
			if(emission > 30){
				RAIN.GetComponent<AudioSource>().mute = false;
			}
			
			if(emission < 60){
				
				emission_timer += Time.deltaTime;
				
				// Rises by one every 0.4 s, so emission reaches 31 and unmutes the audio after
				// about 12 s and hits 60 after about 24 s.
				if(emission_timer > 0.4f){
					RAIN.GetComponent<ParticleEmitter>().maxEmission = emission;
					RAIN.GetComponent<ParticleEmitter>().minEmission = emission;
					
					emission_timer = 0;
					
					emission ++;
					
				}
			}
			
			// Emission and the storm sky are reapplied on every raining frame.
			RAIN.GetComponent<ParticleEmitter>().emit = true;
			
			SKY.GetComponent<TOD_Weather>().Weather = TOD_WeatherType.Storm;
		}

	}
}
