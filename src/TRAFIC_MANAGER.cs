/*
 * Spawns a wave of traffic ahead of the main camera whenever the static CREATE flag is 1, which
 * ROAD_PART sets each time the player enters a road piece. LateUpdate checks the flag, picks one
 * of ten patterns at random, instantiates up to six prefabs at fixed x positions and random z
 * offsets ahead of the camera, then clears the flag. Across all patterns the CARn prefabs use x
 * 990.45 to 997.7768 and the CARn_SIDE prefabs use x 974.69 to 981.6265. The manager's own
 * position plays no part; only its rotation is used.
 */
using UnityEngine;

public class TRAFIC_MANAGER : MonoBehaviour {

	public GameObject CAR1;
	public GameObject CAR1_SIDE;
	public GameObject CAR2;
	public GameObject CAR2_SIDE;
	public GameObject CAR3;
	public GameObject CAR3_SIDE;
	public GameObject CAR4;
	public GameObject CAR4_SIDE;
	public GameObject CAR5;
	public GameObject CAR5_SIDE;
	
	int RND;
	/// <summary>
	/// Static so any road piece can raise it without a reference; since it is a flag rather than a
	/// count, several trigger entries before the next LateUpdate still yield a single wave.
	/// </summary>
	public static int CREATE;



	void Start () 
	{
		
	}
	/// <summary>
	/// LateUpdate runs after the physics step in which OnTriggerEnter fires, so a wave requested by
	/// ROAD_PART spawns in that same frame.
	/// </summary>
	void LateUpdate () 
	{
		if (CREATE == 1) 
		{
			// Integer Random.Range excludes its upper bound, so RND is 0 to 9; 0 matches no
			// branch, so about one request in ten spawns no traffic.
			RND=Random.Range (0,10);

		// Every car takes the manager's rotation and y 0, so only x and z differ between spawns,
		// and each prefab's own root rotation is replaced.
		if (RND == 1) 
			{
				// Each car draws its own integer offset, here 250 to 449, added to the camera's z;
				// with the camera at z 1200 and a draw of 300 the car appears at z 1500.
				Instantiate (CAR1,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR3_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4,new Vector3(990.45f,0,Camera.main.transform.position.z+Random.Range(250,250)),transform.rotation);
				Instantiate (CAR2_SIDE,new Vector3(978.35f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4,new Vector3(997.7768f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
			} 

		else if (RND == 2) 
			{
				Instantiate (CAR2,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				// CAR3 in this pattern starts nearer, 150 to 249 units ahead.
				Instantiate (CAR3,new Vector3(990.45f,0,Camera.main.transform.position.z+Random.Range(150,250)),transform.rotation);
				Instantiate (CAR1_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4,new Vector3(997.7768f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
			} 
		else if (RND == 3) 
			{
				Instantiate (CAR2,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR3,new Vector3(990.45f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR5_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
			} 
		else if (RND == 4) 
			{
				// The first two cars here draw 250 to 349, keeping them nearer than the rest of
				// the wave.
				Instantiate (CAR5,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,350)),transform.rotation);
				Instantiate (CAR3_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,350)),transform.rotation);
				Instantiate (CAR1,new Vector3(997.7768f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR3,new Vector3(990.45f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR5_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
			} 
		else if (RND == 5) 
			{
				Instantiate (CAR2,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR5,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4,new Vector3(990.45f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR5_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
			} else if (RND == 6) 
			{
				Instantiate (CAR2,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR5_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2,new Vector3(997.7768f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
			} else if (RND == 7) 
			{
				Instantiate (CAR2,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR3_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR4,new Vector3(990.45f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR1_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
			} else if (RND == 8) 
			{
				Instantiate (CAR5,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				// This CAR2 at x 997.7768 draws 150 to 349, so it can appear closer than any other
				// car in the pattern.
				Instantiate (CAR2,new Vector3(997.7768f,0,Camera.main.transform.position.z+Random.Range(150,350)),transform.rotation);
				Instantiate (CAR4_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2,new Vector3(990.45f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR3_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
			} 
		else if (RND == 9) 
			{
				// The last pattern spawns four cars instead of six.
				Instantiate (CAR2,new Vector3(993.82f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR2_SIDE,new Vector3(981.6265f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR3,new Vector3(997.7768f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);
				Instantiate (CAR5_SIDE,new Vector3(974.69f,0,Camera.main.transform.position.z+Random.Range(250,450)),transform.rotation);

			}

		// Cleared inside the if, so the request is used up even when RND is 0 and nothing spawned;
		// the next wave needs another trigger entry.
		CREATE = 0;
		}

	}
};
