/*
 * Plays the DoorOpen clip on the assigned Animation when a collider named RigidBodyFPSController
 * enters this object's trigger.
 */
using UnityEngine;

public class DoorControl : MonoBehaviour {
    public BoxCollider door;
    public Animation anim;
    private popUpBox box;
    private GameObject ntbk;
	// Use this for initialization
	void Start () {
	    
        box = new popUpBox(popUpBox.NOTIFICATION, popUpBox.SUCCESS);
	}

    void OnGUI()
    {
       
    }
	
	// Update is called once per frame
	void Update () {
	    
	}


    void OnTriggerEnter(Collider other)
    {
        // The match is on the exact object name, so any other collider, or a renamed player,
        // leaves the door shut.
        if (other.name == "RigidBodyFPSController")
        {
            anim.Play("DoorOpen");
            Debug.Log("Playing anim");
        }
    }
}
