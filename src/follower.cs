/*
 * Moves this object along the path transforms in a loop at speed. While a collider stays in its
 * trigger it sets sledovanie and moves toward target instead, and on trigger exit it resumes the
 * path.
 */
using UnityEngine;

public class follower : MonoBehaviour {
	public Transform[] path;
	public Transform target;
	public int currentPoint;

	public float speed = 5f;
	public float reachDist = 1f;
	public bool sledovanie;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {



		if (!sledovanie) {

			float dist = Vector3.Distance (path[currentPoint].position, transform.position);
			transform.position = Vector3.MoveTowards (transform.position, path [currentPoint].position, Time.deltaTime * speed);
			transform.LookAt (path [currentPoint]);
		
			// A point counts as reached within reachDist, measured before this frame's move.
			if (dist <= reachDist) {
				
				currentPoint++;
			}
		
			// Wraps to the first point, so the path repeats.
			if (currentPoint >= path.Length) {
				currentPoint = 0;
			}
		
	
		}

	}

	void OnDrawGizmos(){
		if (path.Length > 0) {
			for (int i = 0; i < path.Length; i++) {
								if (path [i] != null) {
					Gizmos.DrawSphere (path [i].position, reachDist);
								}
						}
				}

	}
	/// <summary>
	/// While sledovanie is true, Update stops walking the path.
	/// </summary>
	void OnTriggerStay(){
		sledovanie = true;
		if (sledovanie) {
						transform.position = Vector3.MoveTowards (transform.position, target.position, Time.deltaTime * speed);
						transform.LookAt (target);
				}





	}

	void OnTriggerExit(){
		sledovanie = false;
	}
	void OnCollisionEnter(Collision col){

		if (col.gameObject.name == "player") {

				}
		}

}
