using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds in code the scene objects the scripts look for, then runs one
/// frame after each command read from standard input.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Build();
        string line;
        while (!PlayerLoop.quitRequested && (line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    public static void Build()
    {
        PlayerLoop.Reset();
        Screen.width = 1920;
        Screen.height = 1080;
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<RectTransform>();
        GameObject player = Make("RigidBodyFPSController", null, new Vector3(0, 1, 0));
        player.AddComponent<BoxCollider>();

        GameObject doorPrefab = Make("Door", null, Vector3.zero);
        DoorOpen door = Make("Trigger", doorPrefab, Vector3.zero).AddComponent<DoorOpen>();
        door.gameObject.AddComponent<BoxCollider>();
        door.animator = Make("DoorLeft", doorPrefab, new Vector3(-0.5f, 0, 0)).AddComponent<Animator>();
        door.animator2 = Make("DoorRight", doorPrefab, new Vector3(0.5f, 0, 0)).AddComponent<Animator>();
        door.onTriggerEnter = "Open";
        door.onTriggerExit = "Close";
        PlayerLoop.MakePrefab(doorPrefab);
        GameObject planePrefab = Make("Plane", null, Vector3.zero);
        planePrefab.AddComponent<Notes>();
        planePrefab.AddComponent<AudioSource>();
        PlayerLoop.MakePrefab(planePrefab);

        Menu menu = Make("start", null, Vector3.zero).AddComponent<Menu>();
        menu.DoorPrefab = doorPrefab;
        menu.PlanePrefab = planePrefab;
        menu.FENRAVIOLogo = new Texture { name = "logo" };
        menu.MainMenuQuit = Make("MainMenuQuit", canvas, Vector3.zero);
        menu.MainMenuOptions = Make("MainMenuOptions", canvas, Vector3.zero);
        menu.MainMenuQuit.SetActive(false);
        menu.MainMenuOptions.SetActive(false);

        GameObject flashlight = Make("Flashlight", player, new Vector3(0.3f, 0, 0.5f));
        flashlight.AddComponent<Renderer>();
        flashlight.AddComponent<AudioSource>();
        FlashlightScript flashlightScript = flashlight.AddComponent<FlashlightScript>();
        flashlightScript.soundOn = new AudioClip { name = "flashlight_on" };
        flashlightScript.soundOff = new AudioClip { name = "flashlight_off" };
        flashlightScript.light = Make("FlashlightLight", flashlight, Vector3.zero);
        flashlightScript.light.AddComponent<Light>();

        DoorControl control = Make("ControlDoor", null, new Vector3(20, 0, 0)).AddComponent<DoorControl>();
        control.door = control.gameObject.AddComponent<BoxCollider>();
        control.anim = control.gameObject.AddComponent<Animation>();

        GameObject sliding = Make("SlidingDoor", null, new Vector3(-20, 0, 0));
        sliding.AddComponent<BoxCollider>();
        OpenDoorWithoutPassword slidingScript = sliding.AddComponent<OpenDoorWithoutPassword>();
        slidingScript.animator = Make("SlidingDoorLeft", sliding, new Vector3(-0.5f, 0, 0)).AddComponent<Animator>();
        slidingScript.animator2 = Make("SlidingDoorRight", sliding, new Vector3(0.5f, 0, 0)).AddComponent<Animator>();
        slidingScript.onTriggerEnter = "Open";
        slidingScript.onTriggerExit = "Close";

        GameObject guard = Make("Guard", null, new Vector3(0, 0, 30));
        guard.AddComponent<BoxCollider>();
        follower guardScript = guard.AddComponent<follower>();
        guardScript.path = new[] { new Vector3(0, 0, 30), new Vector3(4, 0, 30), new Vector3(4, 0, 34) }.Select(p => Make("GuardPoint", null, p).transform).ToArray();
        guardScript.target = player.transform;

        GameObject lift = Make("Lift", null, new Vector3(30, 0, 0));
        lift.AddComponent<BoxCollider>();
        lifts liftScript = lift.AddComponent<lifts>();
        liftScript.position = new float[] { 1, 6, 11 };
        liftScript.player = player;

        GameObject exit = Make("Exit", null, new Vector3(0, 0, -30));
        exit.AddComponent<BoxCollider>();
        exit.AddComponent<MissionCompleteScreen>();

        PlayerLoop.Frame();
    }

    static GameObject Make(string name, GameObject parent, Vector3 position)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent == null ? null : parent.transform;
        obj.transform.localPosition = position;
        return obj;
    }

    static GameObject Player { get { return GameObject.Find("RigidBodyFPSController"); } }

    /// <summary>
    /// The object named name that is nearest to the player, active ones only when asked.
    /// </summary>
    public static GameObject Nearest(string name, bool activeOnly)
    {
        return PlayerLoop.sceneObjects
            .Where(o => o.name == name && (o.activeInHierarchy || !activeOnly))
            .OrderBy(o => Vector3.Distance(o.transform.position, Player.transform.position))
            .FirstOrDefault();
    }

    static InputField ActiveInputField()
    {
        return PlayerLoop.sceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<InputField>()).LastOrDefault(f => f != null);
    }

    /// <summary>
    /// Runs one command, then its frames; false when the program should stop.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ');
        string rest = line.Trim().Length > words[0].Length ? line.Trim().Substring(words[0].Length + 1) : "";
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(rest);
                    PlayerLoop.Press(key);
                    InputField field = ActiveInputField();
                    if (key == KeyCode.Return && field != null && field.lineType == InputField.LineType.MultiLineNewline)
                    {
                        field.text += "\n";
                    }
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    break;
                case "click":
                    Click(rest);
                    break;
                case "type":
                    ActiveInputField().text += rest;
                    break;
                case "move":
                    Player.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                    break;
                case "enter":
                    PlayerLoop.Enter(Nearest(rest, true), Player.GetComponent<Collider>());
                    break;
                case "exit":
                    PlayerLoop.Exit(Nearest(rest, true));
                    break;
                case "send":
                    Nearest(words[1], false).SendMessage(words[2]);
                    break;
                case "frames":
                    frames = int.Parse(words[1]);
                    break;
                case "show":
                    Show();
                    break;
                case "look":
                    Look(Nearest(rest, false));
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("commands: key, mouse, click, type, move, enter, exit, send, frames, show, look, quit");
                    break;
            }
        }
        catch (Exception e) when (e is NullReferenceException || e is InvalidOperationException || e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("cannot run '" + line + "': nothing of that name is there, or the command is incomplete");
        }
        for (int i = 0; i < frames && !PlayerLoop.quitRequested; i++)
        {
            PlayerLoop.Frame();
        }
        return !PlayerLoop.quitRequested;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Click(string text)
    {
        GameObject button = PlayerLoop.sceneObjects.Last(o => o.activeInHierarchy && o.GetComponent<Button>() != null && o.GetComponent<Text>().text == text);
        PointerEventData data = new PointerEventData();
        foreach (Component c in button.GetComponents<Component>())
        {
            (c as IPointerEnterHandler)?.OnPointerEnter(data);
        }
        foreach (Component c in button.GetComponents<Component>())
        {
            (c as IPointerClickHandler)?.OnPointerClick(data);
        }
        foreach (Component c in button.GetComponents<Component>())
        {
            (c as IPointerExitHandler)?.OnPointerExit(data);
        }
    }

    static void Show()
    {
        Console.WriteLine("UI:");
        UiTexts().ForEach(t => Console.WriteLine("  " + t));
        Console.WriteLine("IMGUI:");
        PlayerLoop.draws.ForEach(d => Console.WriteLine("  " + d));
        Console.WriteLine("clipboard: " + GUIUtility.systemCopyBuffer);
    }

    /// <summary>
    /// The active texts under the Canvas in drawing order, buttons marked.
    /// </summary>
    public static List<string> UiTexts()
    {
        List<string> texts = new List<string>();
        AddTexts(GameObject.Find("Canvas").transform, texts);
        return texts;
    }

    static void AddTexts(Transform parent, List<string> texts)
    {
        foreach (Transform child in parent)
        {
            if (child.gameObject.activeInHierarchy)
            {
                Text text = child.GetComponent<Text>();
                if (text != null)
                {
                    texts.Add((child.GetComponent<Button>() != null ? "[button] " : "") + text.text);
                }
                AddTexts(child, texts);
            }
        }
    }

    static void Look(GameObject obj)
    {
        Console.WriteLine(obj.name + ": active " + obj.activeInHierarchy + ", position " + obj.transform.position + ", angles " + obj.transform.eulerAngles);
        foreach (Component c in obj.GetComponents<Component>())
        {
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b ? (b.enabled ? " enabled" : " disabled") : ""));
        }
    }
}
