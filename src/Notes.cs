/*
 * Shows a note's text once the player is within minDist and presses E, which also plays soundOn.
 * While reading, the text is drawn in a text area and copied to the system clipboard, but only
 * when neither blocking panel is active.
 */
using UnityEngine;

public class Notes : MonoBehaviour {

public GameObject Player;
	
	public float minDist = 5f;

	public string text;

	float dist;

	bool reading;

	public AudioClip soundOn;

	public GameObject BlockingPanelA;
	public GameObject BlockingPanelB;


	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		dist = Vector3.Distance (Player.transform.position, gameObject.transform.position);
		if (dist <= minDist) {
			if(Input.GetKeyDown(KeyCode.E))
			{
				GetComponent<AudioSource>().clip = soundOn;
				GetComponent<AudioSource>().Play();

				// E flips the state, so a second press inside range closes the note.
				if (reading) {
					reading = false;
				} else {
					reading = true;
				}
			}
		} else {
			// Walking out of range always closes the note.
			reading = false;
		}

	}


	void OnGUI(){
		if (BlockingPanelA.activeInHierarchy == false && BlockingPanelB.activeInHierarchy == false) {
						GUIStyle center = new GUIStyle ();
						center.alignment = TextAnchor.MiddleCenter;

						if (reading) {
								GUI.Box (new Rect (Screen.width / 2 - 150, Screen.height / 2 - 175, 300, 50), "DATA HAS BEEN COPIED, YOU CAN PASTE IT TO YOUR NOTEBOOK.", center);
								GUI.TextArea (new Rect (Screen.width / 2 - 150, Screen.height / 2 - 100, 300, 200), text);
								// This runs on every OnGUI call while reading, so the clipboard
								// keeps being overwritten with the note.
								GUIUtility.systemCopyBuffer = text;
						} else {
								if (dist <= minDist) {
										GUI.Box (new Rect (Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 50), "PRESS E TO READ.", center);
								}
						}
				}
	}
}
