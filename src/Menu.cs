/*
 * Builds the whole user interface at run time and drives a save and load cycle through plain text
 * files under ./dir. Start creates the black main menu and the options screen, reading options.txt
 * into opt. Choosing Play calls LoadGame, which places the player from player.txt, builds the
 * crosshair, pause panels and an editable text inventory filled from textBlock.txt, and spawns
 * doors, notes and props from gameData.txt under one GeneratedObjects root. Update acts only after
 * LoadGame has created the inventory, mapping Escape, Q and Return to pause, inventory and text
 * growth. SaveLevel writes the level and player back in the same line formats LoadGame reads, so
 * the two must change together.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One component holds all menu, pause, inventory and level state; the UI objects created in Start
/// and LoadGame are kept in fields so later button handlers and Update can show or hide them.
/// </summary>
public class Menu : MonoBehaviour
{
    /// <summary>
    /// Drawn by Start as a RawImage in the bottom-left corner of the main menu: a square
    /// Screen.height/4 wide, centred at (Screen.height/8, Screen.height/8). At a height of 1080 it
    /// is 270 pixels square, with its lower-left corner on the screen corner.
    /// </summary>
    public Texture FENRAVIOLogo;

	public GameObject[] MainMenuActiveItems; //Главные пункты меню
	/// <summary>
	/// Assigned in the Inspector rather than built here; only QuitMenuShow and QuitMenuHide toggle
	/// it.
	/// </summary>
	public GameObject MainMenuQuit; //Кнопка Выход из главного меню
    /// <summary>
    /// Toggled by OptionsMenuShow and OptionsMenuHide; it is a separate object from the OptionsMenu
    /// screen that Start builds.
    /// </summary>
    public GameObject MainMenuOptions;

    /// <summary>
    /// Computed once in Start with integer division, so on an odd width such as 1365 the centre x
    /// is 682; panels placed with it keep that position if the screen size changes later.
    /// </summary>
    Vector2 screenCenter;
    public GameObject Canvas;
    /// <summary>
    /// Title is a scratch reference: Start and LoadGame reassign it to each new heading, so after
    /// LoadGame it points at the empty text line on the loading panel, not at the main menu title.
    /// </summary>
    GameObject MenuPanel, Title;
    /// <summary>
    /// Holds the three main menu buttons after Start; LoadGame then replaces it with a new
    /// three-slot array whose first two slots are the pause buttons. Listeners already added to the
    /// main menu buttons keep working because they were registered on the objects, not on the
    /// array.
    /// </summary>
    GameObject[] MainOptions;

    GameObject OptionsMenu;
    GameObject[] Options;
    /// <summary>
    /// Option values by line position in options.txt. Index 0 and 1 hold 0 to 100 in steps of 10
    /// from the click handlers, and index 2 is an index into resolutions. The array is sized for
    /// exactly three lines.
    /// </summary>
    int[] opt;
    GameObject SaQ;
    /// <summary>
    /// Valid indices are 0 to 4, selected by opt[2]; the third option row shows the entry, not the
    /// index, so a stored 3 displays 720.
    /// </summary>
    int[] resolutions;

	Font textFont;

    GameObject Player;
    Sprite GameCursor;
    GameObject Cur;
    GameObject leftPanel, rightPanel;

    // Инвентарь, в нём можно редактировать текст.
    GameObject InventoryMenu, InventoryMenuLeft, InventoryMenuRight;
    /// <summary>
    /// True while the inventory is open; Update uses it to decide whether Escape pauses or saves
    /// the text and closes the inventory, and whether Return grows the edit area.
    /// </summary>
    bool isInventoryActive;
    /// <summary>
    /// EditBlock carries the InputField and is the ScrollRect content, and TextToEdit is its text
    /// component. Both heights are kept at whole multiples of the line step (Screen.height - 30) /
    /// 20.
    /// </summary>
    GameObject EditBlock, TextToEdit, scrollView;

    // Префабывающиеся объекты
    // Тут только двери и картинки
    public GameObject DoorPrefab, PlanePrefab;
    /// <summary>
    /// Loaded in Start and handed to every door that LoadGame spawns.
    /// </summary>
    AudioClip doorSound;

    /// <summary>
    /// Root of every object spawned from gameData.txt. Each child is one group named after its
    /// header word, and SaveLevel walks this hierarchy to rewrite the file, then destroys it.
    /// </summary>
    GameObject GeneratedObjects;

    /// <summary>
    /// Runs once and builds the menus before any button can be pressed. It loads the font, sounds
    /// and cursor from Resources, finds the scene's Canvas and player, builds the main menu and the
    /// hidden options screen, and then wires the three main buttons. If options.txt is missing,
    /// File.OpenText throws and Start stops before the main menu buttons are created.
    /// </summary>
    void Start()
	{
        resolutions = new int[] { 144, 360, 480, 720, 1080 };

        screenCenter = new Vector2(Screen.width / 2, Screen.height / 2);

        // The player is found by this exact object name. LoadGame and SaveLevel move it and read
        // it back, and every spawned note receives it.
        Player = GameObject.Find("RigidBodyFPSController");

        doorSound = Resources.Load("electric_door_opening_2") as AudioClip;

		textFont = Resources.Load("Fonts/EliteHacker") as Font;
        GameCursor = Resources.Load("cur") as Sprite;

        // Any Inspector value in the public Canvas field is overwritten here by the scene object
        // named Canvas.
        Canvas = GameObject.Find("Canvas");

        //Main menu:
        MenuPanel = new GameObject();
        // Full-screen black panel centred on screenCenter; all main menu items are its children,
        // so hiding it hides the whole main menu.
        MenuPanel.name = "Menu";
        MenuPanel.transform.parent = Canvas.transform;
        MenuPanel.AddComponent<Image>();
        MenuPanel.GetComponent<Image>().color = Color.black;
        MenuPanel.GetComponent<RectTransform>().position = screenCenter;
        MenuPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        MenuPanel.layer = 0;

        Title = new GameObject();
        Title.name = "Title";
        Title.transform.parent = MenuPanel.transform;
        Title.AddComponent<RectTransform>();
        // Heading centred at three quarters of the height in a band one fifth of the screen tall.
        // The font is 10 below the band height so the text fits, e.g. 216 - 10 = 206 at a height
        // of 1080.
        Title.GetComponent<RectTransform>().position = new Vector2(Screen.width / 2, Screen.height * 3 / 4);
        Title.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height / 5);
        Title.AddComponent<Text>();
        Title.GetComponent<Text>().text = "THE HACKER";
        Title.GetComponent<Text>().color = Color.white;
		Title.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		Title.GetComponent<Text>().font = textFont;
		Title.GetComponent<Text>().fontSize = Screen.height / 5 - 10;

        GameObject Beta = new GameObject();
        Beta.transform.parent = MenuPanel.transform;
        Beta.AddComponent<RectTransform>();
        // Placed right of centre and one tenth of the height below the title, in the same green
        // that every button uses as its highlight colour.
        Beta.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4 * 3, Screen.height * 3 / 4 - Screen.height / 10);
        Beta.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height / 8);
        Beta.AddComponent<Text>();
        Beta.GetComponent<Text>().text = "BETA";
        Beta.GetComponent<Text>().color = new Color(20/255f, 255/255f, 0, 255/255f);
		Beta.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		Beta.GetComponent<Text>().font = textFont;
		Beta.GetComponent<Text>().fontSize = Screen.height / 8 - 10;

        GameObject UPJSimage = new GameObject();
        UPJSimage.transform.parent = MenuPanel.transform;
        UPJSimage.AddComponent<RectTransform>();
        UPJSimage.GetComponent<RectTransform>().position = new Vector2(Screen.height / 8, Screen.height / 8);
        UPJSimage.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.height / 4, Screen.height / 4);
        UPJSimage.AddComponent<RawImage>();
        UPJSimage.GetComponent<RawImage>().texture = FENRAVIOLogo;

        // Options menu
        OptionsMenu = new GameObject();
        // Second full-screen panel, created after MenuPanel so it draws on top of it as a later
        // sibling. It starts hidden; the Options button shows it and Save and quit hides it.
        OptionsMenu.transform.parent = Canvas.transform;
        OptionsMenu.AddComponent<Image>();
        OptionsMenu.GetComponent<Image>().color = Color.black;
        OptionsMenu.GetComponent<RectTransform>().position = screenCenter;
        OptionsMenu.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        OptionsMenu.SetActive(false);

        Title = new GameObject();
        Title.transform.parent = OptionsMenu.transform;
        Title.AddComponent<RectTransform>();
        Title.GetComponent<RectTransform>().position = new Vector2(Screen.width / 2, Screen.height * 6 / 7);
        Title.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height / 7);
        Title.AddComponent<Text>();
        Title.GetComponent<Text>().text = "OPTIONS";
        Title.GetComponent<Text>().color = Color.white;
		Title.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		Title.GetComponent<Text>().font = textFont;
		Title.GetComponent<Text>().fontSize = Screen.height / 7 - 10;

        // Read here and written by the Save and quit handler; the path is relative to the process
        // working directory.
        string path = "./dir/options.txt";
        opt = new int[3];

        // Загружаем настройки из файла options.txt
        using (StreamReader sr = File.OpenText(path))
        {
            string s = string.Empty;
            int i = 0;
            // Each line is 'NAME value'. The name is only displayed, and the value goes into opt
            // by line position i, so the order of lines in the file fixes what each row controls.
            // A fourth line indexes past opt and throws, and so does a line without a space or
            // with a non-number value, through words[1] or Int32.Parse.
            while ((s = sr.ReadLine()) != null)
            {
                string[] words = s.Split(' ');
                opt[i] = Int32.Parse(words[1]);
                GameObject optionName = new GameObject();
                GameObject optionValue = new GameObject();
                optionName.transform.parent = OptionsMenu.transform;
                optionName.AddComponent<RectTransform>();
                // Rows step down by Screen.height/8 from three fifths of the height, with the name
                // in the left half and the value in the right half. At a height of 1080 the rows
                // sit at y = 648, 513 and 378.
                optionName.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4 + 20, Screen.height / 5 * 3 - i * Screen.height / 8);
                optionName.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 20, Screen.height / 8);
                optionName.AddComponent<Text>();
                optionName.GetComponent<Text>().text = words[0];
                optionName.GetComponent<Text>().color = Color.white;
				optionName.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
				optionName.GetComponent<Text>().font = textFont;
				optionName.GetComponent<Text>().fontSize = Screen.height / 8 - 10;

                optionValue.transform.parent = OptionsMenu.transform;
                optionValue.AddComponent<RectTransform>();
                optionValue.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4 * 3 - 20, Screen.height / 5 * 3 - i * Screen.height / 8);
                optionValue.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 20, Screen.height / 8);
                optionValue.AddComponent<Text>();
                // Rows 0 and 1 show the number itself. Row 2 shows the resolution looked up from
                // its index, and an index outside 0 to 4 throws here.
                if (i < 2)
                {
                    optionValue.GetComponent<Text>().text = words[1];
                }
                else
                {
                    optionValue.GetComponent<Text>().text = resolutions[Int32.Parse(words[1])].ToString();
                }
                optionValue.GetComponent<Text>().color = Color.white;
				optionValue.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
				optionValue.GetComponent<Text>().font = textFont;
				optionValue.GetComponent<Text>().fontSize = Screen.height / 8 - 10;
                // The value text itself is the button; where on it the player clicks decides the
                // step direction in the listeners below.
                optionValue.AddComponent<Button>();
                ColorBlock colors = optionValue.GetComponent<Button>().colors;
                colors.highlightedColor = new Color(20 / 255f, 255 / 255f, 0, 255 / 255f);
                optionValue.GetComponent<Button>().colors = colors;

                // Each listener captures optionValue, a fresh local on each loop pass, so it
                // updates its own row.
                if(i == 0)
                {
                    optionValue.GetComponent<Button>().onClick.AddListener(
                        () =>
                        {
                            // Reads the current value back from the displayed text and compares
                            // the mouse x with the element's centre x: clicking right of centre
                            // adds 10, left subtracts 10. The guards keep the value in 0 to 100,
                            // e.g. 90 becomes 100 but 100 stays 100. A file value that is not a
                            // multiple of 10 keeps its offset, e.g. 95 cannot rise but steps down
                            // to 85.
                            int value = Int32.Parse(optionValue.GetComponent<Text>().text);
                            if (Input.mousePosition.x > optionValue.transform.position.x)
                            {
                                if(value <= 90)
                                {
                                    value += 10;
                                }
                            }
                            else
                            {
                                if (value >= 10)
                                {
                                    value -= 10;
                                }
                            }
                            optionValue.GetComponent<Text>().text = value.ToString();
                            // Only opt is written to the file by Save and quit; the text is just
                            // the display.
                            opt[0] = value;
                        }
                    );
                }
                else if(i == 1)
                {
                    optionValue.GetComponent<Button>().onClick.AddListener(
                        () =>
                        {
                            // Same stepping and 0 to 100 bounds as the first row, stored in
                            // opt[1]. LoadGame later divides this value by 100 for the door
                            // volume.
                            int value = Int32.Parse(optionValue.GetComponent<Text>().text);
                            if (Input.mousePosition.x > optionValue.transform.position.x)
                            {
                                if (value <= 90)
                                {
                                    value += 10;
                                }
                            }
                            else
                            {
                                if (value >= 10)
                                {
                                    value -= 10;
                                }
                            }
                            optionValue.GetComponent<Text>().text = value.ToString();
                            opt[1] = value;
                        }
                    );
                }
                else
                {
                    optionValue.GetComponent<Button>().onClick.AddListener(
                        () =>
                        {
                            // Steps the stored index rather than the shown text. It rises only
                            // while it is at most 3 and falls only while it is at least 1, which
                            // keeps it within 0 to 4, the valid indices of resolutions.
                            if (Input.mousePosition.x > optionValue.transform.position.x)
                            {
                                if (opt[2] <= 3)
                                {
                                    opt[2]++;
                                }
                            }
                            else
                            {
                                if (opt[2] >= 1)
                                {
                                    opt[2]--;
                                }
                            }
                            optionValue.GetComponent<Text>().text = resolutions[opt[2]].ToString();
                            // Logs the value and value / 16 * 9 in integer arithmetic, e.g. 1080
                            // gives 67 * 9 = 603.
                            Debug.Log(resolutions[opt[2]] + " " + resolutions[opt[2]] / 16 * 9);
                        }
                    );
                }

                i++;
            }
        }

        SaQ = new GameObject();
        SaQ.transform.parent = OptionsMenu.transform;
        SaQ.AddComponent<RectTransform>();
        // Save and quit sits at one fifth of the height, below the three option rows.
        SaQ.GetComponent<RectTransform>().position = new Vector2(Screen.width / 2, Screen.height / 5);
        SaQ.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height / 8);
        SaQ.AddComponent<Text>();
        SaQ.GetComponent<Text>().text = "Save and quit";
        SaQ.GetComponent<Text>().color = Color.white;
		SaQ.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		SaQ.GetComponent<Text>().font = textFont;
		SaQ.GetComponent<Text>().fontSize = Screen.height / 8 - 10;
        SaQ.AddComponent<Button>();
        ColorBlock colorss = SaQ.GetComponent<Button>().colors;
        colorss.highlightedColor = new Color(20 / 255f, 255 / 255f, 0, 255 / 255f);
        SaQ.GetComponent<Button>().colors = colorss;
        SaQ.AddComponent<Button>();
        SaQ.GetComponent<Button>().onClick.AddListener(
        () =>
        {

            // Writes the three values in the same 'NAME value' form and order that Start reads,
            // since the reader assigns by line position. The names written here are fixed, so any
            // names the file had are replaced. opt keeps the new values, which LoadGame uses for
            // the door volume.
            path = "./dir/options.txt";
            StreamWriter sw = new StreamWriter(path);
            sw.WriteLine("SOUNDS " + opt[0]);
            sw.WriteLine("FX_SOUNDS " + opt[1]);
            sw.WriteLine("RESOLUTION " + opt[2]);
            sw.Close();
            OptionsMenu.SetActive(false);
        }
    );

        MainOptions = new GameObject[3];
        string[] Options = new string[] { "Play", "Options", "Quit" };

        for (int i = 0; i < 3; i++)
        {
            GameObject MenuItem = new GameObject();
            MenuItem.transform.parent = MenuPanel.transform;
            MenuItem.AddComponent<RectTransform>();
            // Main menu buttons step down from the screen centre by Screen.height/7, e.g. y = 540,
            // 386 and 232 at a height of 1080.
            MenuItem.GetComponent<RectTransform>().position = new Vector2(Screen.width / 2, Screen.height / 2 - i * Screen.height / 7);
            MenuItem.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2, Screen.height / 7);
            MenuItem.AddComponent<Text>();
            MenuItem.GetComponent<Text>().text = Options[i];
            MenuItem.GetComponent<Text>().color = Color.white;
			MenuItem.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
			MenuItem.GetComponent<Text>().font = textFont;
			MenuItem.GetComponent<Text>().fontSize = Screen.height / 7 - 10;
            MenuItem.AddComponent<Button>();

            ColorBlock colors = MenuItem.GetComponent<Button>().colors;
            colors.highlightedColor = new Color(20/255f, 255/255f, 0, 255/255f);
            MenuItem.GetComponent<Button>().colors = colors;

            MenuItem.AddComponent<MenuTriggers>();

            MainOptions[i] = MenuItem;
        }

        MainOptions[0].GetComponent<Button>().onClick.AddListener(
        () =>
        {
            // Locks the cursor before LoadGame builds the level. LoadGame also resets
            // Time.timeScale to 1, so Play works even after a pause-menu Save and quit has left
            // time stopped.
            Screen.lockCursor = true;
            LoadGame();
        }
        );

        MainOptions[1].GetComponent<Button>().onClick.AddListener(
        () =>
        {
            OptionsMenu.SetActive(true);
        }
        );

        MainOptions[2].GetComponent<Button>().onClick.AddListener(
        () =>
        {
            popUpBox QuitBox = new popUpBox(popUpBox.QUIT, popUpBox.BASIC);
        }
        );
    }

    /// <summary>
    /// Runs synchronously, so the Loading panel it builds is hidden again within the same call,
    /// before any frame is drawn. It places the player, then builds the crosshair, pause menu and
    /// inventory, then spawns the level. The inventory must exist before the notes are spawned,
    /// because each note is given InventoryMenu. Each call creates new UI objects and reassigns the
    /// fields to them.
    /// </summary>
    void LoadGame()
    {
        Debug.Log("Loading is running...");
        GameObject Load = new GameObject();
        Load.name = "Loading";
        Load.transform.parent = Canvas.transform;

        Load.AddComponent<Image>();
        Load.GetComponent<Image>().color = Color.black;
        Load.GetComponent<RectTransform>().position = screenCenter;
        Load.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);

        Title = new GameObject();
        Title.name = "Title";
        Title.transform.parent = Load.transform;
        Title.AddComponent<RectTransform>();
        Title.GetComponent<RectTransform>().position = new Vector2(Screen.width / 2, Screen.height * 2 / 5);
        Title.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height / 6);
        Title.AddComponent<Text>();
        Title.GetComponent<Text>().text = "Loading";
        Title.GetComponent<Text>().color = Color.white;
		Title.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		Title.GetComponent<Text>().font = textFont;
		Title.GetComponent<Text>().fontSize = Screen.height / 6 - 10;

        Title = new GameObject();
        Title.transform.parent = Load.transform;
        Title.AddComponent<RectTransform>();
        Title.GetComponent<RectTransform>().position = new Vector2(Screen.width / 2, Screen.height / 5);
        Title.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width - 20, Screen.height / 8);
        Title.AddComponent<Text>();
        Title.GetComponent<Text>().text = string.Empty;
        Title.GetComponent<Text>().color = Color.white;
		Title.GetComponent<Text>().alignment = TextAnchor.LowerCenter;
		Title.GetComponent<Text>().font = textFont;
		Title.GetComponent<Text>().fontSize = Screen.height / 8 - 10;

        string password = "01110100100100010100001011001010000101";

        // player.txt uses the same group form as gameData.txt: a header line 'Name count' followed
        // by count lines of position x y z and Euler angles x y z. Every data line is applied to
        // the single Player, so when there are several the last one wins; SaveLevel writes one
        // header with count 1.
        string path = "./dir/player.txt";
        using (StreamReader sr = File.OpenText(path))
        {
            string s = string.Empty;
            while ((s = sr.ReadLine()) != null)
            {
                string[] words = s.Split(' ');
                // The bound is parsed again on each pass, but the header does not change, so the
                // loop runs count times. The inner ReadLine consumes the data lines, so the outer
                // loop next sees a header.
                for(int i = 0; i < Int32.Parse( words[1]); i++)
                {
                    string temp = sr.ReadLine();
                    string[] tempwords = temp.Split(' ');
                    Player.transform.position = new Vector3(float.Parse(tempwords[0]), float.Parse(tempwords[1]), float.Parse(tempwords[2]));
                    Player.transform.eulerAngles = new Vector3(float.Parse(tempwords[3]), float.Parse(tempwords[4]), float.Parse(tempwords[5]));
                }
            }
        }

        // The main menu and the loading panel are hidden together once the player data has been
        // read.
        MenuPanel.SetActive(false);
        Load.SetActive(false);

        Cur = new GameObject();
        Cur.transform.parent = Canvas.transform;
        Cur.AddComponent<RectTransform>();
        Cur.GetComponent<RectTransform>().position = new Vector2(Screen.width / 2, Screen.height / 2);
        // A fixed 50 by 50 pixel crosshair at the screen centre, whatever the resolution.
        Cur.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
        Cur.AddComponent<Image>();
        Cur.GetComponent<Image>().sprite = (Sprite)Resources.Load("cur", typeof(Sprite));
        // The crosshair sits at the screen centre and is toggled by PauseGame, ContinueGame and
        // showCursor.
        Cur.layer = 31;
        Cur.SetActive(true);

        // Pause menu
        leftPanel = new GameObject();
        // The pause menu has two halves: an opaque left panel holding the buttons, and a
        // half-transparent right panel through which the paused scene stays visible.
        leftPanel.name = "PauseMenu";
        leftPanel.transform.parent = Canvas.transform;
        leftPanel.AddComponent<Image>();
        leftPanel.GetComponent<Image>().color = Color.black;
        leftPanel.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4, Screen.height / 2);
        leftPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2, Screen.height);
        leftPanel.layer = 1;

        rightPanel = new GameObject();
        rightPanel.transform.parent = Canvas.transform;
        rightPanel.AddComponent<Image>();
        rightPanel.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        rightPanel.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4 * 3, Screen.height / 2);
        rightPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2, Screen.height);
        rightPanel.layer = 1;

        // From here MainOptions refers to the pause buttons; slot 2 stays null.
        MainOptions = new GameObject[3];
        string[] Options = new string[2] { "CONTINUE", "SAVE AND QUIT" };
        
        for (int i = 0; i < 2; i++)
        {
            GameObject MenuItem = new GameObject();
            MenuItem.transform.parent = leftPanel.transform;
            MenuItem.AddComponent<RectTransform>();
            // Pause items step down from the centre by Screen.height/9, e.g. y = 540 and 420 at a
            // height of 1080.
            MenuItem.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4, Screen.height / 2 - i * (Screen.height / 9));
            MenuItem.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2, Screen.height / 9);
            MenuItem.AddComponent<Text>();
            MenuItem.GetComponent<Text>().text = Options[i];
            MenuItem.GetComponent<Text>().color = Color.white;
			MenuItem.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
			MenuItem.GetComponent<Text>().font = textFont;
			MenuItem.GetComponent<Text>().fontSize = Screen.height / 9 - 10;
            MenuItem.AddComponent<Button>();

            ColorBlock colors = MenuItem.GetComponent<Button>().colors;
            colors.highlightedColor = new Color(20 / 255f, 255 / 255f, 0, 255 / 255f);
            MenuItem.GetComponent<Button>().colors = colors;

            MenuItem.AddComponent<MenuTriggers>();

            MainOptions[i] = MenuItem;
        }

        // Both halves start hidden; pauseMenu shows them, and each pause button hides them again.
        leftPanel.SetActive(false);
        rightPanel.SetActive(false);

        MainOptions[0].GetComponent<Button>().onClick.AddListener(
        () =>
        {
            // Continue closes both halves and then undoes PauseGame.
            leftPanel.SetActive(false);
            rightPanel.SetActive(false);
            ContinueGame();
        }
        );

        MainOptions[1].GetComponent<Button>().onClick.AddListener(
        () =>
        {
            // Writes the level and player files, which also destroys GeneratedObjects, then brings
            // back the main menu. Time stays stopped, the cursor stays unlocked and the crosshair
            // stays hidden until Play runs LoadGame again.
            leftPanel.SetActive(false);
            rightPanel.SetActive(false);
            SaveLevel();
            MenuPanel.SetActive(true);
        }
        );

        // Reset here because an earlier pause may have left time at 0.
        Time.timeScale = 1;

        // Inventory
        InventoryMenu = new GameObject();
        InventoryMenu.transform.parent = Canvas.transform;
        InventoryMenu.name = "InventoryMenu";
        // The inventory root has no Image of its own. Its two halves mirror the pause menu, except
        // that here the left half is the transparent one and holds the editor.
        InventoryMenu.layer = 0;

        InventoryMenuLeft = new GameObject();
        InventoryMenuLeft.name = "InventoryMenuLeft";
        InventoryMenuLeft.transform.parent = InventoryMenu.transform;
        InventoryMenuLeft.AddComponent<Image>();
        InventoryMenuLeft.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        InventoryMenuLeft.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4, Screen.height / 2);
        InventoryMenuLeft.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2, Screen.height);

        InventoryMenuRight = new GameObject();
        InventoryMenuRight.name = "InventoryMenuRight";
        InventoryMenuRight.transform.parent = InventoryMenu.transform;
        InventoryMenuRight.AddComponent<Image>();
        InventoryMenuRight.GetComponent<Image>().color = Color.black;
        InventoryMenuRight.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4 * 3, Screen.height / 2);
        InventoryMenuRight.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2, Screen.height);

        // Create a scroll view
        scrollView = new GameObject();
        scrollView.transform.parent = InventoryMenuLeft.transform;
        scrollView.AddComponent<RectTransform>();
        scrollView.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4, Screen.height / 2);
        scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 20, Screen.height - 20);
        // Vertical scrolling only; scrollSensitivity 25 sets how far each mouse-wheel step moves
        // the content.
        scrollView.AddComponent<ScrollRect>();
        scrollView.GetComponent<ScrollRect>().horizontal = false;
        scrollView.GetComponent<ScrollRect>().scrollSensitivity = 25;

        GameObject viewport = new GameObject();
        // The viewport is a sibling of the scroll view rather than its child, and it is sized to
        // the same rectangle.
        viewport.transform.parent = InventoryMenuLeft.transform;
        viewport.AddComponent<RectTransform>();
        viewport.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4, Screen.height / 2);
        viewport.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 20, Screen.height - 20);
        scrollView.GetComponent<ScrollRect>().viewport = viewport.GetComponent<RectTransform>();

        EditBlock = new GameObject();
        EditBlock.transform.parent = scrollView.transform;
        EditBlock.AddComponent<Image>();
        EditBlock.GetComponent<Image>().color = Color.gray;
        EditBlock.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4, Screen.height / 2);
        EditBlock.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 20, Screen.height - 20);
        EditBlock.AddComponent<InputField>();
        // The InputField block is the scrolled content, so growing its height is what makes more
        // text reachable.
        scrollView.GetComponent<ScrollRect>().content = EditBlock.GetComponent<RectTransform>();

        TextToEdit = new GameObject();
        TextToEdit.transform.parent = EditBlock.transform;
        TextToEdit.AddComponent<RectTransform>();
        TextToEdit.GetComponent<RectTransform>().position = new Vector2(Screen.width / 4, Screen.height / 2);
        TextToEdit.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 30, Screen.height - 30);
        TextToEdit.AddComponent<Text>();
        TextToEdit.GetComponent<Text>().font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        // The font size and the line step used below share the unit (Screen.height - 30) / 20, so
        // about 20 lines fill the visible height. At a height of 1080 the step is 52 and the font
        // is 50.
        TextToEdit.GetComponent<Text>().fontSize = (Screen.height - 30) / 20 - 2;
        TextToEdit.GetComponent<Text>().lineSpacing = 1;
		TextToEdit.AddComponent<ContentSizeFitter>();

        path = "./dir/textBlock.txt";
        string str = string.Empty;
        int lineCount = 0;

        using (StreamReader sr = File.OpenText(path))
        {
            string s = string.Empty;

            while ((s = sr.ReadLine()) != null)
            {
                // Each line is joined back with a newline, so the text ends with one whenever the
                // file is not empty, and lineCount is the number of lines read.
                str += s + "\n";
                lineCount++;
            }
        }

        // The height is lineCount line steps, multiplied before dividing: 30 lines at a height of
        // 1080 give 30 * 1050 / 20 = 1575 pixels. An empty file gives a height of 0.
        EditBlock.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 20, lineCount * (Screen.height - 30) / 20);
        TextToEdit.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 20, lineCount * (Screen.height - 30) / 20);
        EditBlock.GetComponent<InputField>().textComponent = TextToEdit.GetComponent<Text>();
        EditBlock.GetComponent<InputField>().lineType = InputField.LineType.MultiLineNewline;
        EditBlock.GetComponent<InputField>().text = str;
		// A value of 1 scrolls to the top, so the inventory opens at the first line.
		scrollView.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        isInventoryActive = false;
        // Built hidden; Q shows it through viewInventory.
        InventoryMenu.SetActive(false);

        path = "./dir/gameData.txt";
        GeneratedObjects = new GameObject();
        GeneratedObjects.name = "GeneratedObjects";
        // gameData.txt is a series of groups, each a header 'Name count' followed by count data
        // lines. The header word chooses the branch: Door and Plane clone the Inspector prefabs,
        // and any other word builds a physics prop with the mesh 3DModels/Name. If count exceeds
        // the remaining lines, ReadLine returns null and Split throws.
        using (StreamReader sr = File.OpenText(path))
        {
            string s = string.Empty;
            while ((s = sr.ReadLine()) != null)
            {
                Mesh mesh;
                Material def;
                GameObject Items;
                string[] words = s.Split(' ');
                // Loaded once per header. Resources.Load returns null for an unknown model name,
                // and the props then get no mesh.
                mesh = (Mesh)Resources.Load("3DModels/" + words[0], typeof(Mesh));
                def = (Material)Resources.Load("Materials/defaultMat", typeof(Material));

                // Parent object
                Items = new GameObject();
                // The group keeps the header word as its name, and SaveLevel writes that name back
                // as the header.
                Items.name = words[0];
                Items.transform.parent = GeneratedObjects.transform;

                // Prefabs
                if (words[0] == "Door")
                {
                    for(int i = 0; i < Int32.Parse(words[1]); i++)
                    {
                        string temp = sr.ReadLine();
                        // Door lines hold 12 space-separated fields: position x y z, Euler angles
                        // x y z, scale x y z, the lock flag, the password and the door id.
                        string[] tempwords = temp.Split(' ');

                        GameObject instDoor = Instantiate(DoorPrefab, Items.transform);
                        instDoor.transform.position = new Vector3(
                            float.Parse(tempwords[0]),
                            float.Parse(tempwords[1]),
                            float.Parse(tempwords[2])
                        );

                        instDoor.transform.eulerAngles = new Vector3(
                            float.Parse(tempwords[3]),
                            float.Parse(tempwords[4]),
                            float.Parse(tempwords[5])
                        );

                        instDoor.transform.localScale = new Vector3(
                            float.Parse(tempwords[6]),
                            float.Parse(tempwords[7]),
                            float.Parse(tempwords[8])
                        );
                        
                        // Lock is set only when the field is exactly 'true'; 'True' or any other
                        // text gives false.
                        instDoor.transform.FindChild("Trigger").gameObject.GetComponent<DoorOpen>().Lock = tempwords[9] == "true";
                        instDoor.transform.FindChild("Trigger").gameObject.GetComponent<DoorOpen>().curPassword = tempwords[10];
                        instDoor.transform.FindChild("Trigger").gameObject.GetComponent<DoorOpen>().soundOn = doorSound;
                        instDoor.transform.FindChild("Trigger").gameObject.GetComponent<DoorOpen>().DoorID = tempwords[11];
                        instDoor.transform.FindChild("Trigger").gameObject.GetComponent<DoorOpen>().textFont = textFont;
                        // Volume is the FX_SOUNDS option as a fraction, e.g. 70 becomes 0.7. It is
                        // read once at spawn, so later option changes do not reach doors already
                        // spawned.
                        instDoor.transform.FindChild("Trigger").gameObject.GetComponent<DoorOpen>().volume = opt[1] / 100f;
                    }
                }
                else if (words[0] == "Plane")
                {
                    for (int i = 0; i < Int32.Parse(words[1]); i++)
                    {
                        string temp = sr.ReadLine();
                        // Plane lines hold 10 fields: position, Euler angles, scale and one
                        // note-text token in which underscores stand for spaces, since the line is
                        // split on spaces.
                        string[] tempwords = temp.Split(' ');

                        GameObject instObj = Instantiate(PlanePrefab, Items.transform);
                        instObj.transform.position = new Vector3(
                            float.Parse(tempwords[0]),
                            float.Parse(tempwords[1]),
                            float.Parse(tempwords[2])
                        );

                        instObj.transform.eulerAngles = new Vector3(
                            float.Parse(tempwords[3]),
                            float.Parse(tempwords[4]),
                            float.Parse(tempwords[5])
                        );

                        instObj.transform.localScale = new Vector3(
                            float.Parse(tempwords[6]),
                            float.Parse(tempwords[7]),
                            float.Parse(tempwords[8])
                        );

                        // Underscores turn back into spaces here; SaveLevel does the reverse when
                        // writing.
                        instObj.GetComponent<Notes>().text = tempwords[9].Replace("_", " ");
                        // The note is given the pause panel, the inventory and the player.
                        instObj.GetComponent<Notes>().BlockingPanelA = leftPanel;
                        instObj.GetComponent<Notes>().BlockingPanelB = InventoryMenu;
                        instObj.GetComponent<Notes>().Player = Player;
                    }
                }
                else
                {
                    for (int i = 0; i < Int32.Parse(words[1]); i++)
                    {
                        string temp = sr.ReadLine();
                        // Other groups get six fields, position and Euler angles, and scale stays
                        // 1. Each prop gets a Rigidbody and a convex MeshCollider, because Unity
                        // requires a convex mesh collider on a non-kinematic Rigidbody.
                        GameObject prop = new GameObject();
                        prop.transform.parent = Items.transform;
                        string[] tempwords = temp.Split(' ');
                        prop.transform.position = new Vector3(float.Parse(tempwords[0]), float.Parse(tempwords[1]), float.Parse(tempwords[2]));
                        prop.transform.eulerAngles = new Vector3(float.Parse(tempwords[3]), float.Parse(tempwords[4]), float.Parse(tempwords[5]));
                        prop.AddComponent<MeshFilter>();
                        prop.GetComponent<MeshFilter>().mesh = mesh;
                        prop.AddComponent<MeshRenderer>();
                        prop.GetComponent<MeshRenderer>().material = def;
                        prop.AddComponent<Rigidbody>();
                        prop.AddComponent<MeshCollider>();
                        prop.GetComponent<MeshCollider>().convex = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites gameData.txt from the GeneratedObjects hierarchy and player.txt from the player, in
    /// the exact formats LoadGame parses. Group and child order in the hierarchy become line order.
    /// Each header count is the group's childCount, so the counts match the lines that follow.
    /// </summary>
    void SaveLevel()
    {
        string path = "./dir/gameData.txt";
        StreamWriter sw = new StreamWriter(path);
        GameObject temp = GameObject.Find("GeneratedObjects");

        foreach (Transform Group in temp.transform)
        {
            sw.WriteLine(Group.name + " " + Group.childCount);

            foreach (Transform item in Group)
            {
                if (Group.name == "Door")
                {
                    string val = item.FindChild("Trigger").gameObject.GetComponent<DoorOpen>().Lock ? "true" : "false";

                    // Same 12-field order that LoadGame reads. Floats are written and parsed with
                    // the current culture, and Euler angles come back normalised to 0 to 360, e.g.
                    // -90 is saved as 270.
                    sw.WriteLine(
                        item.position.x + " " + item.position.y + " " + item.position.z + " " +
                        item.rotation.eulerAngles.x + " " + item.rotation.eulerAngles.y + " " + item.rotation.eulerAngles.z + " " +
                        item.localScale.x + " " + item.localScale.y + " " + item.localScale.z + " " +
                        val + " " + item.FindChild("Trigger").gameObject.GetComponent<DoorOpen>().curPassword + " " +
                        item.FindChild("Trigger").gameObject.GetComponent<DoorOpen>().DoorID
                    );
                }
                else if (Group.name == "Plane")
                {
                    // Spaces in the note become underscores so the text stays one field; an
                    // underscore the note already held reads back as a space.
                    sw.WriteLine(
                        item.position.x + " " + item.position.y + " " + item.position.z + " " +
                        item.rotation.eulerAngles.x + " " + item.rotation.eulerAngles.y + " " + item.rotation.eulerAngles.z + " " +
                        item.localScale.x + " " + item.localScale.y + " " + item.localScale.z + " " +
                        item.GetComponent<Notes>().text.Replace(" ", "_")
                    );
                }
                else
                {
                    // Props save only position and rotation, matching the six fields LoadGame
                    // reads for them.
                    sw.WriteLine(item.position.x + " " + item.position.y + " " + item.position.z + " " + item.rotation.eulerAngles.x + " " + item.rotation.eulerAngles.y + " " + item.rotation.eulerAngles.z);
                }
            }
        }

        sw.Close();
        // Destroying the root clears the level from the scene, so the next LoadGame spawns it
        // again from the file just written.
        Destroy(temp);

        // position of main player
        path = "./dir/player.txt";
        sw = new StreamWriter(path);

        // The embedded newline splits this into the header 'Player 1' and one data line, the form
        // LoadGame reads.
        sw.WriteLine("Player 1\n" + Player.transform.position.x + " " + Player.transform.position.y + " " + Player.transform.position.z + " " +
            Player.transform.rotation.eulerAngles.x + " " + Player.transform.rotation.eulerAngles.y + " " + Player.transform.rotation.eulerAngles.z);

        sw.Close();
    }

    /// <summary>
    /// Opened by Escape when the inventory is closed: it stops time and releases the cursor before
    /// showing both pause halves.
    /// </summary>
    void pauseMenu()
    {
        PauseGame();
        leftPanel.SetActive(true);
        rightPanel.SetActive(true);
    }

    /// <summary>
    /// Only toggles the crosshair; time and cursor lock are left as they are.
    /// </summary>
    public void showCursor(bool show)
    {
        Cur.SetActive(show);
    }

    /// <summary>
    /// A time scale of 0 stops time-scaled movement and physics, while Update still runs each
    /// frame, which is why key handling keeps working during a pause.
    /// </summary>
    void PauseGame()
    {
        Time.timeScale = 0;
        Screen.lockCursor = false;
        Cur.SetActive(false);
    }

    /// <summary>
    /// The exact inverse of PauseGame.
    /// </summary>
    void ContinueGame()
    {
        Time.timeScale = 1;
        Screen.lockCursor = true;
        Cur.SetActive(true);
    }

    /// <summary>
    /// Pauses and shows the inventory; Update sets isInventoryActive after this call.
    /// </summary>
    void viewInventory(bool x)
    {
        PauseGame();
        InventoryMenu.SetActive(true);
    }

    /// <summary>
    /// Polls keys once per frame in the order Escape, Q, Return, so more than one can act in the
    /// same frame.
    /// </summary>
    public void Update()
    {
        // Nothing below exists until LoadGame has run.
        if (InventoryMenu == null)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // With the inventory closed, Escape opens the pause menu. With it open, Escape saves
            // the edited text over textBlock.txt, closes the inventory and resumes.
            if (!isInventoryActive)
            {
                pauseMenu();
            }
            else
            {
                string path = "./dir/textBlock.txt";
                StreamWriter sw = new StreamWriter(path);
                // Write rather than WriteLine keeps the text exactly as edited. LoadGame adds one
                // newline per line, which the loaded text already ends with, so a load and save
                // round trip keeps the line count.
                sw.Write(EditBlock.GetComponent<InputField>().text);
                sw.Close();
                InventoryMenu.SetActive(false);
                isInventoryActive = false;
                ContinueGame();
            }
        }
        // Q works at any time once LoadGame has run.
        if(Input.GetKeyDown(KeyCode.Q))
        {
            viewInventory(true);
            isInventoryActive = true;
        }
        if(Input.GetKeyDown(KeyCode.Return) && isInventoryActive)
        {
            // Return while editing adds one line step to both heights, e.g. 52 pixels at a height
            // of 1080, and scrolls to the bottom (0) so the new line is in view. The height grows
            // with each Return press rather than with the actual number of lines, so deleting
            // lines does not shrink it.
            EditBlock.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 20, EditBlock.GetComponent<RectTransform>().sizeDelta.y + (Screen.height - 30) / 20);
            TextToEdit.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 2 - 20, TextToEdit.GetComponent<RectTransform>().sizeDelta.y + (Screen.height - 30) / 20);
			scrollView.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        }
    }

    /// <summary>
    /// Logs, then quits; Application.Quit has no effect when running inside the Unity editor.
    /// </summary>
    public void oncl()
    {
        Debug.Log("click");
        Application.Quit();
    }

    public void QuitMenuShow()
    {
        MainMenuQuit.SetActive(true);
    }

    public void QuitMenuHide()
    {
        MainMenuQuit.SetActive(false);
    }

    public void OptionsMenuShow()
    {
        MainMenuOptions.SetActive(true);
    }

    public void OptionsMenuHide()
    {
        MainMenuOptions.SetActive(false);
    }

    /// <summary>
    /// Same as oncl without the log line.
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }
}
