using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


using System;





/// <summary>
/// Plain class, not a MonoBehaviour; mainBox must be removed through Dispose or destroy.
/// </summary>
public class popUpBox
	{
		public const int SIMPLE = 0, NOTIFICATION = 1, QUIT = 2;
		public const int BASIC = 0, DANGER = 1, SUCCESS = 2, INFO = 3;




		/// <summary>
		/// Alpha on a 0–255 scale; 205 is about 80 percent.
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


		public void Dispose(){
		
		
				UnityEngine.Object.Destroy (mainBox);
				Debug.Log ("s");
		
	

		}






	private static void quit(){
		
		// Has no effect in the editor.
		Application.Quit ();

		
	}
	
	
	
	private void destroy(){

		UnityEngine.Object.Destroy (mainBox);
		Debug.Log ("Destroyed");
		
	}




}
