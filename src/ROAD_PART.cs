/*
 * When the player enters this piece's trigger, it requests a traffic wave and spawns the next road
 * piece 3.2 units past END.
 */
using UnityEngine;

public class ROAD_PART : MonoBehaviour {
	public Transform END;
	public GameObject NEW_ROAD; 

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag=="Player")
		{
			TRAFIC_MANAGER.CREATE=1;
			Instantiate (NEW_ROAD,new Vector3(gameObject.transform.position.x,0,END.transform.position.z+3.2f),transform.rotation);
			}
		}

};
