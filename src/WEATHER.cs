using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RAIN_ holds the cycle state: 0 dry, 1 raining, -1 fading out.
/// </summary>
public class WEATHER : MonoBehaviour {
	
	public GameObject SKY;	
	public GameObject RAIN;

	
	private int RAIN_;
	private float RAIN_TIME;
	private float RAIN_TIME2;

	private int max_emmision;
	private float max_emmision_;
	
	void Start () {

	}
	
	void LateUpdate () {
		
		RAIN_TIME += Time.deltaTime;
		
		if(RAIN_TIME > 70 && RAIN_ == 0){
			    			
			RAIN_ = 1;
		}
			
		
		if(RAIN_ == -1){
			
			RAIN_TIME2 = 0;
			
			if(max_emmision < 20){
				
				RAIN.GetComponent<ParticleEmitter>().emit = false;
				
				SKY.GetComponent<TOD_Weather>().Weather = TOD_WeatherType.Clear;
				
				RAIN.GetComponent<AudioSource>().mute = true;
				
				// A negative restart value makes the next dry spell last over 70 seconds.
				RAIN_TIME = Random.Range (-50, -120);
				
				RAIN_ = 0;
			}
			
			if(max_emmision > 0){
				
			max_emmision_ += Time.deltaTime;
				
				// One step every 0.2 s, so falling from 60 to below 20 takes about 8 s.
				if(max_emmision_ > 0.2f){
					
					RAIN.GetComponent<ParticleEmitter>().maxEmission = max_emmision;
					RAIN.GetComponent<ParticleEmitter>().minEmission = max_emmision;

					max_emmision_ = 0;

					max_emmision --;

				}
			}
		}
		
		
		if(RAIN_ == 1){
			
			RAIN_TIME2 += Time.deltaTime;
			
			if(RAIN_TIME2 > 50){
				RAIN_ = -1;
			}
			
			if(max_emmision > 30){
				RAIN.GetComponent<AudioSource>().mute = false;
			}
			
			if(max_emmision < 60){
				
				max_emmision_ += Time.deltaTime;
				
				// Rising steps wait 0.4 s, twice as long as falling ones.
				if(max_emmision_ > 0.4f){
					RAIN.GetComponent<ParticleEmitter>().maxEmission = max_emmision;
					RAIN.GetComponent<ParticleEmitter>().minEmission = max_emmision;
					
					max_emmision_ = 0;
					
					max_emmision ++;
					
				}
			}
			
			RAIN.GetComponent<ParticleEmitter>().emit = true;
			
			SKY.GetComponent<TOD_Weather>().Weather = TOD_WeatherType.Storm;
		}

	}
}
