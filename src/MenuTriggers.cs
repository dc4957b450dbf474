/*
 * Logs a message to the Unity console whenever the pointer enters, leaves or clicks the UI element
 * it sits on; the Quit button built by MissionCompleteScreen gets one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuTriggers : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void OnPointerEnter(PointerEventData data){
		Debug.Log ("OnPointerEnter called.");
	}

	public void OnPointerExit(PointerEventData data){
		Debug.Log ("OnPointerExit called.");
	}


	public void OnPointerClick(PointerEventData data){
		Debug.Log ("OnPointerClick called.");
	}
}
