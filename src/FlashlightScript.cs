/*
 * Alpha1 shows or hides the flashlight model's Renderer, and hiding it also switches off the Light
 * on the light object. A left click toggles that Light only while the model is visible, playing
 * soundOn or soundOff through this object's AudioSource. Both start switched off.
 */
using UnityEngine;

public class FlashlightScript : MonoBehaviour {
    public AudioClip soundOn;
    public AudioClip soundOff;
    public GameObject light;
	// Use this for initialization
	void Start () {
        GetComponent<Renderer>().enabled = false;
        light.GetComponent<Light>().enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Alpha1)){

            if (GetComponent<Renderer>().enabled == false)
            {
                // Showing the model leaves the light off, so a click is still needed to light it.
                GetComponent<Renderer>().enabled = true;
            }
            else{
              GetComponent<Renderer>().enabled = false;
              light.GetComponent<Light>().enabled = false;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (GetComponent<Renderer>().enabled == true)
            {
                // Clip and state are swapped together, so the sound always matches the new light
                // state.
                if (light.GetComponent<Light>().enabled == true)
                {
                    light.GetComponent<Light>().enabled = false;
                    GetComponent<AudioSource>().clip = soundOff;
                    GetComponent<AudioSource>().Play();

                }
                else
                {
                    light.GetComponent<Light>().enabled = true;
                    GetComponent<AudioSource>().clip = soundOn;
                    GetComponent<AudioSource>().Play();
                }
            }
        }

    }
}
