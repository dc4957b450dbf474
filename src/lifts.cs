/*
 * Teleports player to one of three preset heights while someone stands in this trigger.
 */
using UnityEngine;

public class lifts :  MonoBehaviour  {

	public float[] position;

	public GameObject player;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider other){

		// F5, F6 and F7 pick position[0], [1] and [2], so position needs at least three entries,
		// and only y changes.
		if (Input.GetKey(KeyCode.F5)) {
						player.transform.position = new Vector3 (player.transform.position.x, position [0], player.transform.position.z);
				}
		if (Input.GetKey(KeyCode.F6)) {
			player.transform.position = new Vector3 (player.transform.position.x, position [1], player.transform.position.z);
		}
		if (Input.GetKey(KeyCode.F7)) {
			player.transform.position = new Vector3 (player.transform.position.x, position [2], player.transform.position.z);
		}

	}
}
