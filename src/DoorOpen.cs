/*
 * Drives two door Animators from trigger enter and exit, with an optional numeric code lock.
 * Entering sets dnu; an unlocked door fires the enter trigger on both animators and plays soundOn,
 * while a locked one hides the cursor through Menu and lets Update build input from keypad digits,
 * which OnGUI draws. Return compares input with curPassword; a match fires the open trigger and
 * clears Lock, and input is emptied either way. Leaving fires the exit trigger if unlocked, shows
 * the cursor again and clears dnu.
 */
using UnityEngine;

public class DoorOpen : MonoBehaviour
{
    public Animator animator;
    public Animator animator2;
    public string onTriggerEnter;
    public string onTriggerExit;
    /// <summary>
    /// True while something is inside the trigger; it gates both the password prompt in OnGUI and
    /// the keypad handling in Update.
    /// </summary>
    public bool dnu = false;
    public string input;
    public bool otvorene = false;
    public bool Lock = false;
    public float volume = 0f;
    public AudioClip soundOn;
    public string DoorID;
    public string curPassword = "12345";
    public Font textFont;
    Menu menu;

    private void Start()
    {
        // Needs an object named "start" carrying Menu, since both trigger handlers call
        // menu.showCursor.
        menu = GameObject.Find("start").GetComponent<Menu>();
        // The AudioSource is created here, so none has to be set up on the object; its clip is
        // only assigned in OnTriggerEnter.
        this.gameObject.AddComponent<AudioSource>();
        GetComponent<AudioSource>().volume = volume;
        // Falls back to this object's Animator when none is assigned.
        if (animator == null)
        {
            animator = GetComponent<Animator>();
            if (animator == null)
            {
                Debug.LogError("No animator component on this script!", gameObject);
            }
        }

    }
    void OnTriggerEnter()
    {

        GetComponent<AudioSource>().clip = soundOn;
        dnu = true;
        if (!Lock)
        {
            animator.SetTrigger(onTriggerEnter);
            animator2.SetTrigger(onTriggerEnter);
            GetComponent<AudioSource>().Play();
        }
        else
        {
            // A locked door hides the crosshair while the code is typed; exit shows it again.
            menu.showCursor(false);
        }
    }

    void OnTriggerExit()
    {
        if (onTriggerExit != null && !Lock)
        {
            GetComponent<AudioSource>().Play();
            animator.SetTrigger(onTriggerExit);
            animator2.SetTrigger(onTriggerExit);
        }
        // Runs even when the door opened, so the crosshair always comes back on leaving.
        menu.showCursor(true);
        dnu = false;
    }
    void OnGUI()
    {
        if (dnu && Lock)
        {
            GUIStyle style = new GUIStyle();
            style.font = textFont;
            style.alignment = TextAnchor.MiddleCenter;
            // GUI.skin.box is the skin's own style object, so the font and alignment set here also
            // apply to other boxes drawn with the default skin.
            GUIStyle box = GUI.skin.box;
            box.font = textFont;
            box.alignment = TextAnchor.MiddleCenter;
            // The 300x50 prompt is centred horizontally and spans from 75 to 25 pixels above
            // screen centre; the 200x50 input box sits right below it. On 1920x1080 the prompt
            // starts at (810, 465).
            GUI.Box(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 50), "PLEASE ENTER PASSWORD. DOOR ID: " + DoorID, style);
            GUI.Box(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 25, 200, 50), input, box);
        }
    }

    void Update()
    {
        // Only the door the player stands at takes the keypad.
        if (Lock && dnu)
        {
            if (Input.GetKeyDown("return"))
            {
                // If the code is wrong, only the clearing below happens, so the player retypes
                // from scratch.
                if (input == curPassword)
                {

                    if (onTriggerEnter != null)
                    {
                        GetComponent<AudioSource>().Play();
                        animator.SetTrigger(onTriggerEnter);
                        animator2.SetTrigger(onTriggerEnter);
                    }
                    Lock = false;
                }


                input = string.Empty;
            }



            if (Input.GetKeyDown("backspace"))
            {
                // Drops the last digit, for example "123" becomes "12"; on empty input it stays
                // empty.
                input = input.Length != 0 ? input.Substring(0, input.Length - 1) : string.Empty;

            }
            // Each check is separate, so keys pressed in the same frame are appended in the order
            // 1 to 9 and then 0, whatever order they were pressed in.
            if (Input.GetKeyDown(KeyCode.Keypad1))
            {
                input = input + '1';
            }
            if (Input.GetKeyDown(KeyCode.Keypad2))
            {
                input = input + '2';
            }
            if (Input.GetKeyDown(KeyCode.Keypad3))
            {
                input = input + '3';
            }
            if (Input.GetKeyDown(KeyCode.Keypad4))
            {
                input = input + '4';
            }
            if (Input.GetKeyDown(KeyCode.Keypad5))
            {
                input = input + '5';
            }
            if (Input.GetKeyDown(KeyCode.Keypad6))
            {
                input = input + '6';
            }
            if (Input.GetKeyDown(KeyCode.Keypad7))
            {
                input = input + '7';
            }
            if (Input.GetKeyDown(KeyCode.Keypad8))
            {
                input = input + '8';
            }
            if (Input.GetKeyDown(KeyCode.Keypad9))
            {
                input = input + '9';
            }
            if (Input.GetKeyDown(KeyCode.Keypad0))
            {
                input = input + '0';
            }
        }
        else
        {
        }
    }
}
