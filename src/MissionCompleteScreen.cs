/*
 * Builds a full-screen black "MISSION COMPLETE" menu at runtime when a collider enters this
 * object's trigger. Start caches the screen centre, the scene object named "Canvas" and the
 * EliteHacker font, and OnTriggerEnter needs all three. The menu, title and a single Quit button
 * are plain GameObjects parented under Canvas. Clicking Quit opens a popUpBox of type QUIT, which
 * then handles the real quit or close.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionCompleteScreen : MonoBehaviour {
	private GameObject Canvas;
	private Vector2 screenCenter;
	private Font textFont;

	// Use this for initialization
	void Start () {
		// Integer division, so on an odd width such as 1365 the centre x is 682.
		screenCenter = new Vector2((Screen.width/2),(Screen.height/2));
		Canvas = GameObject.Find ("Canvas");
		
		textFont = Resources.Load ("Fonts/EliteHacker") as Font;



	
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter(Collider other){


		// Each trigger entry builds a fresh menu, so two colliders entering adds two menus.
		GameObject QuitMenu = new GameObject();
		QuitMenu.name = "Menu";
		QuitMenu.transform.parent = Canvas.transform;
		QuitMenu.AddComponent<Image>();
		QuitMenu.GetComponent<Image>().color = Color.black;
		QuitMenu.GetComponent<RectTransform>().position = screenCenter;
		QuitMenu.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width,Screen.height);
		QuitMenu.layer = 0;


		GameObject Title = new GameObject ();
		Title.name = "Title";
		Title.transform.parent = QuitMenu.transform;
		Title.AddComponent<RectTransform>();
		Title.GetComponent<RectTransform>().position = new Vector2 (Screen.width/2,Screen.height*3/4);
		Title.GetComponent<RectTransform>().sizeDelta = new Vector2 (Screen.width,Screen.height/5);
		Title.AddComponent<Text>();
		Title.GetComponent<Text>().text = "MISSION COMPLETE";
		Title.GetComponent<Text>().color = Color.white;
		Title.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		Title.GetComponent<Text>().font = textFont;
		// Font size is the title height minus 10, so 1080 pixels of height gives 216 - 10 = 206.
		Title.GetComponent<Text>().fontSize = Screen.height/5 - 10;



		GameObject[] button = new GameObject[1];
		string[] names = new string[1];
		names [0] = "Quit";


		// With one name the loop runs once; i = 0 puts the button at the screen centre, and later
		// entries would step down by one seventh of the screen height each.
		for (int i =0; i < 1; i++) {

			button [i] = new GameObject ();
			button [i].transform.parent = QuitMenu.transform;
			button [i].AddComponent<RectTransform> ();
			button [i].GetComponent<RectTransform> ().position = new Vector2 (Screen.width / 2, Screen.height / 2 - i * (Screen.height / 7)); 
			button [i].GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width / 2, Screen.height / 7);
			button [i].AddComponent<Text> ();
			button [i].GetComponent<Text> ().text = names [i];
			button [i].GetComponent<Text> ().color = Color.white;
			button [i].GetComponent<Text> ().alignment = TextAnchor.MiddleCenter; 
			button [i].GetComponent<Text> ().font = textFont;
			button [i].GetComponent<Text> ().fontSize = Screen.height / 7 - 10;

			button [i].AddComponent<Button> ();

			ColorBlock colorBlock2 = button [i].GetComponent<Button> ().colors;
			
			// Only the highlight tint changes, to bright green; the other button colours keep
			// their defaults.
			colorBlock2.highlightedColor = new Color (0.08f, 1f, 0f, 1.0f);
			button [i].GetComponent<Button> ().colors = colorBlock2;

			
			button [i].AddComponent<MenuTriggers> ();
				}

		// The cursor is unlocked so the dialog can be clicked.
		button[0].GetComponent<Button>().onClick.AddListener(() => {
						// The popup registers its own listeners, so it needs no local reference
						// after construction.
						popUpBox popup = new popUpBox (popUpBox.QUIT, popUpBox.BASIC);   
						Screen.lockCursor = false;

				});
	}
}
