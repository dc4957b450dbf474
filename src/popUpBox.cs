/*
 * Builds a modal box under the scene's "Canvas" object. The constructor picks a tinted background
 * from style and then adds labels through addText according to type. QUIT adds a question, a QUIT
 * button that calls Application.Quit, and a CLOSE button. NOTIFICATION adds only CLOSE, and SIMPLE
 * adds no buttons. CLOSE destroys the box's root object, which removes every child label with it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


using System;





public class popUpBox
	{
		public const int SIMPLE = 0, NOTIFICATION = 1, QUIT = 2;
		public const int BASIC = 0, DANGER = 1, SUCCESS = 2, INFO = 3;




		/// <summary>
		/// Alpha on a 0–255 scale; 205 / 255 is about 0.80.
		/// </summary>
		public byte UIOpacity = 205;

		private GameObject mainBox;


		private Color mainBoxColor;


		/// <summary>
		/// The close button.
		/// </summary>
		public GameObject closeButton;

		private GameObject canvas;

		private Color textColor;

		private Font textFont;


		/// <summary>
		/// Builds the box in the middle of the scene's Canvas, on top of what it shows.
		/// </summary>
		public popUpBox(int type, int style){

				canvas = GameObject.Find ("Canvas");
				textFont = Resources.Load ("Fonts/EliteHacker") as Font;
				textColor = Color.white;

				// Any style value outside DANGER, SUCCESS and INFO falls back to translucent
				// black.
				if (style == DANGER) {
						mainBoxColor = new Color (1f, 0f, 0f, UIOpacity / 255f);
				} else if (style == SUCCESS) {
						mainBoxColor = new Color (20 / 255f, 1f, 0f, UIOpacity / 255f);
				} else if (style == INFO) {
						mainBoxColor = new Color (0f, 0f, 1f, UIOpacity / 255f);
				} else {
						mainBoxColor = new Color (0f, 0f, 0f, UIOpacity / 255f);
				}

				mainBox = new GameObject ();
				mainBox.name = "popUpBox";
				mainBox.transform.parent = canvas.transform;
				mainBox.AddComponent<Image> ();
				mainBox.GetComponent<Image> ().color = mainBoxColor;
				mainBox.GetComponent<RectTransform> ().position = new Vector2 (Screen.width / 2, Screen.height / 2);
				// Half the screen wide and a third high; at 1920×1080 that is 960×360, centred.
				mainBox.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width / 2, Screen.height / 3);

				if (type == QUIT) {
						addText ("DO YOU REALLY WANT TO QUIT?", new Vector2 (Screen.width / 2, Screen.height / 2 + Screen.height / 12));
						// At 1920×1080 QUIT sits at x 720 and CLOSE at x 1200, both at y 450.
						addText ("QUIT", new Vector2 (Screen.width * 3 / 8, Screen.height / 2 - Screen.height / 12)).AddComponent<Button> ().onClick.AddListener (quit);
						closeButton = addText ("CLOSE", new Vector2 (Screen.width * 5 / 8, Screen.height / 2 - Screen.height / 12));
				} else if (type == NOTIFICATION) {
						closeButton = addText ("CLOSE", new Vector2 (Screen.width / 2, Screen.height / 2 - Screen.height / 12));
				}
				// SIMPLE boxes leave closeButton null and so get no close action.
				if (closeButton != null) {
						closeButton.AddComponent<Button> ().onClick.AddListener (destroy);
				}
		}


		private GameObject addText(string text, Vector2 position){

				GameObject item = new GameObject ();
				item.transform.parent = mainBox.transform;
				item.AddComponent<RectTransform> ();
				item.GetComponent<RectTransform> ().position = position;
				// Each label is one twelfth of the screen high, and its font is 10 smaller than
				// that.
				item.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width / 2, Screen.height / 12);
				item.AddComponent<Text> ();
				item.GetComponent<Text> ().text = text;
				item.GetComponent<Text> ().color = textColor;
				item.GetComponent<Text> ().alignment = TextAnchor.MiddleCenter;
				item.GetComponent<Text> ().font = textFont;
				item.GetComponent<Text> ().fontSize = Screen.height / 12 - 10;
				return item;
		}


		public void Dispose(){
		
		
				UnityEngine.Object.Destroy (mainBox);
				Debug.Log ("s");
		
	

		}






	private static void quit(){
		
		Application.Quit ();

		
	}
	
	
	
	/// <summary>
	/// Destroying mainBox takes its children with it.
	/// </summary>
	private void destroy(){

		UnityEngine.Object.Destroy (mainBox);
		Debug.Log ("Destroyed");
		
	}




}
