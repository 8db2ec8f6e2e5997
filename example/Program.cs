/*
 * Drives the game from text. Main sets up the scenes through Game.Start, then hands each line read
 * from standard input to Game.Execute until a quit command or the end of the input. Execute splits
 * a line into a command word, an object name and the rest. It finds that object by name and turns
 * the command into a click, typed text, a slider move, an on-screen press, a key, walking or
 * looking, a sent message, a network state or waited time. Show prints what the loaded scene
 * holds.
 */
using System;
using System.Globalization;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads the menu and reads a person's commands, one a line, until `quit` or the end of the
/// input.
/// </summary>
public static class Program
{
    /// <summary>
    /// The quit flag is tested before ReadLine, so after a quit command no further line is read; a
    /// null from ReadLine at the end of the input also ends the loop.
    /// </summary>
    public static void Main()
    {
        Game.Start();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Game.Execute(line);
        }
    }
}

/// <summary>
/// The engine's part: scene loading, and a person's taps, keys and swipes turned into input.
/// </summary>
public static class Game
{
    public static void Start()
    {
        Application.identifier = "com.example.raftsurvival";
        // The builders are registered before LoadScene(0), so index 0 means Scenes.Menu and index
        // 1 Scenes.Game; Show tests SceneManager.loadedIndex against 1 to know the game scene is
        // loaded.
        SceneManager.builders[0] = Scenes.Menu;
        SceneManager.builders[1] = Scenes.Game;
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Execute(string line)
    {
        // The line splits into at most three parts: the command, the object name, and everything
        // after with its spaces kept, so "type InputName Ann Lee" gives type, InputName and "Ann
        // Lee". Empty entries are dropped, so a blank line yields none and returns.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string name = words.Length > 1 ? words[1] : "";
        string rest = words.Length > 2 ? words[2] : "";
        GameObject target = GameObject.Find(name);
        switch (words[0])
        {
            case "click":
                Selectable control = target == null ? null : target.GetComponent<Selectable>();
                if (control == null || !control.Click()) Console.WriteLine(name + " can't be clicked");
                break;
            case "type":
                InputField field = target == null ? null : target.GetComponent<InputField>();
                if (field == null) Console.WriteLine(name + " is not shown");
                else field.text = rest;
                break;
            case "slide":
                Slider slider = target == null ? null : target.GetComponent<Slider>();
                if (slider == null || !slider.Slide(Number(rest))) Console.WriteLine(name + " can't be slid");
                break;
            case "press":
                // Press only adds the name to CnInputManager's down set, which GetButtonDown reads
                // until EndFrame clears it; one Engine.Frame call follows whether or not the
                // object was found.
                if (target == null) Console.WriteLine(name + " is not shown");
                else CnInputManager.Press(name);
                Engine.Frame();
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(name, true));
                Engine.Frame();
                break;
            case "walk":
                // The number is seconds, divided by Engine.FrameTime and rounded to a count of
                // frames. If FrameTime were 0.02, "walk 1.5" would run 75 frames and "walk 0"
                // none.
                if (GameObject.Find("Joystick") == null) Console.WriteLine("the move stick is not shown");
                else
                    for (int i = 0; i < Math.Round(Number(name) / Engine.FrameTime); i++)
                    {
                        // The axis is set again on every pass because CnInputManager keeps an axis
                        // only until EndFrame clears the whole table.
                        CnInputManager.SetAxis("Vertical", 1f);
                        Engine.Frame();
                    }
                break;
            case "turn":
                Touchpad pad = UnityEngine.Object.FindObjectOfType<Touchpad>();
                if (pad == null) Console.WriteLine("the look pad is not shown");
                else pad.Swipe(Number(name));
                Engine.Frame();
                break;
            case "send":
                if (target == null) Console.WriteLine(name + " is not in the scene");
                else
                {
                    // The rest is split once: the first word is the method name and anything after
                    // it goes as one string argument, or null when there is none, so "send Player
                    // Respawn" calls Respawn with null.
                    string[] call = rest.Split(' ', 2);
                    target.SendMessage(call[0], call.Length > 1 ? call[1] : null);
                }
                break;
            case "net":
                Application.internetReachability = name == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "wait":
                Engine.Run(Number(name));
                break;
            case "show":
                Show();
                break;
            case "quit":
                Engine.quitRequested = true;
                break;
            default:
                Console.WriteLine("commands: click, type, slide, press, key, walk, turn, send, net, wait, show, quit");
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes the decimal mark always a dot, whatever the machine's locale; text
    /// that isn't a number throws.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Finds every component of type T, keeps those the filter accepts and joins their descriptions
    /// with commas; when none match, the result is an empty string, which the enemy line prints as
    /// none.
    /// </summary>
    static string List<T>(Func<T, bool> shown, Func<T, string> describe) where T : Component
    {
        return string.Join(", ", UnityEngine.Object.FindObjectsOfType<T>().Where(shown).Select(describe));
    }

    /// <summary>
    /// What the screen shows.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.loadedIndex + ", time " + Time.time.ToString("F2") + (Time.timeScale == 0f ? ", paused" : ""));
        Console.WriteLine("panels: " + List<Transform>(t => t.name.StartsWith("Panel"), t => t.name));
        Console.WriteLine("texts: " + List<Text>(t => t.text != "", t => t.name + " \"" + t.text.Replace("\n", " / ") + "\""));
        Console.WriteLine("bars: " + List<Image>(i => i.name.StartsWith("Bar") || i.name == "TimerUse", i => i.name + " " + i.fillAmount.ToString("F2")));
        Console.WriteLine("buttons: " + List<Selectable>(s => s.interactable, s => s.name + (s is Toggle t ? (t.isOn ? " [on]" : " [off]") : s is Slider v ? " [" + v.value + "]" : "")));
        Console.WriteLine("not pressable: " + List<Selectable>(s => !s.interactable, s => s.name));
        // The remaining lines read objects that only Scenes.Game creates, such as UI_Inventory,
        // PlayerStats and the MyButton image, so they run only while scene 1 is loaded.
        if (SceneManager.loadedIndex != 1) return;
        Console.WriteLine("on-screen: " + List<Image>(i => i.name == "MyButton", i => "MyButton (" + i.sprite.name + ")")
            + (GameObject.Find("Use") ? ", Use" : ""));
        UI_Inventory inventory = UnityEngine.Object.FindObjectOfType<UI_Inventory>();
        Console.WriteLine("inventory: " + inventory.textItems.text.Replace("\n", ", "));
        Console.WriteLine("items: " + List<UI_Item>(i => !i.GetComponent<ItemMove>(), i => i.name + " " + i.transform.position)
            + "; floating: " + UnityEngine.Object.FindObjectsOfType<ItemMove>().Length);
        Transform player = UnityEngine.Object.FindObjectOfType<PlayerStats>().transform;
        Console.WriteLine("player: " + player.position + " heading " + Math.Round(player.eulerAngles.y) + ", holding "
            + List<MonoBehaviour>(m => m is HookFly || m is SpearAttack || m is AxeDestroy || m is HammerCraft, m => m.name + (m.transform.parent == null ? " " + m.transform.position : "")));
        // The heading is the bearing from the player to the enemy on the ground plane: Atan2 of
        // the x and z offsets in degrees, shifted into 0 to 360. An enemy 10 units ahead on z
        // gives 0, one 10 units toward +x gives 90, and one 10 units toward −x gives −90 + 360 =
        // 270.
        string enemy = List<MonoBehaviour>(m => m is IEnemy, m => m.name + " " + m.transform.position + ", heading "
            + Math.Round((Math.Atan2(m.transform.position.x - player.position.x, m.transform.position.z - player.position.z) * 180 / Math.PI + 360) % 360)
            + ", distance " + Vector3.Distance(m.transform.position, player.position).ToString("F1"));
        Console.WriteLine("enemy: " + (enemy == "" ? "none" : enemy));
        RaycastHit hit;
        Camera eye = Camera.main;
        Console.WriteLine("crosshair: " + (Physics.Raycast(eye.transform.position, eye.transform.forward, out hit, 5f)
            ? hit.collider.name + " at " + hit.distance.ToString("F1") : "nothing"));
    }
}
