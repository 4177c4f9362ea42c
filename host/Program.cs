/*
 * Runs the game from a text console. Start resets the engine with a save folder, registers the
 * title and run scene builders under their scene names, and loads the title. Main then reads
 * commands line by line and hands each to Do, which turns it into held buttons, pointer moves or
 * direct UI calls, each followed by engine steps so the game reacts before the next command. Show
 * builds a text snapshot of visible labels, run state, obstacles ahead and music. It also lists
 * the sounds played since the last Show and then clears that list.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the host's part for the game's scripts. It registers the two scenes, loads the
/// title and runs frames as the commands typed on standard input ask.
/// </summary>
public static class Game
{
    public const string Help = "Commands: wait SECONDS | press BUTTON | hold BUTTON SECONDS | click NAME | drag NAME X Y | slide NAME VALUE | send NAME METHOD [ARG] | show | quit\n" +
                               "Buttons: MainAction, Pause, Left, Right, Up, Down (hold also takes UpArrow, DownArrow).";

    public static void Main(string[] args)
    {
        // With no argument, the save data goes in a MontaroRunner folder under the local
        // application data folder.
        Start(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MontaroRunner"));
        Console.WriteLine("Started on the title. " + Help);
        string line;
        // The quit flag is checked before each read, so the loop ends either when input runs out
        // or once a quit has been asked for.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Do(line);
            if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
        }
    }

    public static void Start(string dataFolder)
    {
        // Reset comes first so the scene table and state start empty; the builders are then
        // registered under the exact names LoadScene is given.
        Engine.Reset(dataFolder);
        Engine.Scenes["MainScene"] = TitleScene.Build;
        Engine.Scenes["Montaro"] = RunScene.Build;
        Engine.LoadScene("MainScene");
    }

    /// <summary>Runs one command; returns what it has to tell, if anything.</summary>
    public static string Do(string line)
    {
        // Empty entries are dropped, so extra spaces between words are ignored and a blank line
        // returns nothing.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return null;
        try
        {
            switch (a[0])
            {
                case "wait": Engine.Run(Number(a[1])); return null;
                // The button is down for exactly one step and up on the next, so the press and the
                // release each land on a frame of their own.
                case "press": Engine.Hold(a[1], true); Engine.Step(); Engine.Hold(a[1], false); Engine.Step(); return null;
                // Holds the button for the given number of seconds, then releases it and steps
                // once more so the release is seen.
                case "hold": Engine.Hold(a[1], true); Engine.Run(Number(a[2])); Engine.Hold(a[1], false); Engine.Step(); return null;
                case "click": return Click(Find(a[1]));
                case "drag": return Drag(Find(a[1]), new Vector3(Number(a[2]), Number(a[3])));
                case "slide":
                    (Find(a[1]).GetComponent<Slider>() ?? throw new ArgumentException($"{a[1]} is not a slider.")).value = Number(a[2]);
                    Engine.Step(); return null;
                case "send":
                    // The optional argument is read as an int first, then as an invariant-culture
                    // float, and otherwise passed as text: "3" gives 3, "2.5" gives 2.5f, "abc"
                    // stays a string.
                    object arg = a.Length < 4 ? null : int.TryParse(a[3], out int i) ? i : float.TryParse(a[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)a[3];
                    Find(a[1]).SendMessage(a[2], arg); Engine.Step(); return null;
                case "show": return Show();
                // Main's loop checks Engine.QuitRequested before it reads the next line.
                case "quit": Application.Quit(); return null;
                default: return "Unknown command. " + Help;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // A missing word (index out of range) or an unparsable number gets the help text.
            // ArgumentException, which comes from Find or from slide on a non-slider, gets its own
            // message.
            return e is ArgumentException ? e.Message : "Missing or wrong argument. " + Help;
        }
        catch (Exception e)
        {
            // A UI event's handler failed: reported as the engine reports one, and the game goes on.
            return $"{e.GetType().Name}: {e.Message}";
        }
    }

    /// <summary>
    /// The invariant culture makes "2.5" parse the same way whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject.Find sees only active objects, so hidden panels such as the game-over plane
    /// cannot be targeted until they are shown.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException($"No active object named {name}.");

    static Vector3 Centre(GameObject go)
    {
        BoxCollider2D box = go.GetComponent<BoxCollider2D>();
        // The pointer aims at the collider's offset centre when there is a collider, so a click
        // lands on the hit area rather than on the object's origin.
        return box == null ? go.transform.position : go.transform.position + (Vector3)box.offset;
    }

    /// <summary>A UI button's onClick, or the pointer pressed and released on a world object.</summary>
    static string Click(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            // A UI button runs its listeners directly, with no pointer input. Anything they throw
            // reaches the general catch in Do.
            button.onClick.Invoke();
            Engine.Step();
            return null;
        }
        // The pointer moves and a step runs before the press, so Mouse0 goes down over the object;
        // down and up then each get their own step.
        Engine.Point(Centre(go));
        Engine.Step();
        Engine.Hold("Mouse0", true); Engine.Step();
        Engine.Hold("Mouse0", false); Engine.Step();
        return null;
    }

    /// <summary>Presses on the object, moves the pointer to the world point over a third of a second, releases.</summary>
    static string Drag(GameObject go, Vector3 to)
    {
        Vector3 from = Centre(go);
        Engine.Point(from);
        Engine.Step();
        Engine.Hold("Mouse0", true); Engine.Step();
        // Fifteen equal moves, each i/15 of the way, so at i = 15 the pointer sits exactly on the
        // target; each move is followed by a step so drag handlers see it.
        for (int i = 1; i <= 15; i++) { Engine.Point(from + (to - from) * (i / 15f)); Engine.Step(); }
        Engine.Hold("Mouse0", false); Engine.Step();
        return null;
    }

    static string Show()
    {
        var s = new StringBuilder($"[{Engine.SceneName} at {Time.time:0.00} s]\n");
        // Only objects active in the hierarchy are listed, and newlines are flattened so each
        // label prints on a single line.
        foreach (GameObject go in Engine.Live().Where(g => g.activeInHierarchy))
            foreach (Text t in go.GetComponents<Text>())
                s.Append($"  {go.name}: {t.text.Replace("\n", " ")}\n");
        GameManager game = UnityEngine.Object.FindObjectOfType<GameManager>();
        // Points, status and lives are printed only in the run scene and only when a GameManager
        // exists.
        if (Engine.SceneName == "Montaro" && game != null) s.Append($"  points {game.Points:0}, status {game.Status}, lives {MontaroManager.MontarLive}\n");
        GameObject runner = GameObject.FindGameObjectWithTag("Player");
        if (Engine.SceneName == "Montaro" && runner != null)
        {
            // What the screen would show in the runner's way: things with a collider up to eight units ahead.
            var ahead = Engine.Live().Where(g => g.activeInHierarchy && g.GetComponent<BoxCollider2D>()?.size.x < 10 && g.transform.parent != runner.transform)
                .Select(g => (name: g.name.Replace("(Clone)", ""), x: g.transform.position.x - runner.transform.position.x, y: g.transform.position.y))
                .Where(t => t.x > 0 && t.x < 8 && t.y > -3.6f && t.y < -0.5f).OrderBy(t => t.x).Select(t => $"{t.name} {t.x:0.0}");
            // The filter above drops colliders 10 or more units wide, so the 16-wide grounds and
            // the 30-wide floor never show, and it skips the runner's own children. A clone 3.24
            // units ahead prints as its name without "(Clone)" and 3.2. The controller name is the
            // skin field name that SetSkins gave it.
            s.Append($"  runner at {runner.transform.position.x:0.00}, {runner.transform.position.y:0.00} in {runner.GetComponent<Animator>().runtimeAnimatorController?.name}; ahead: {string.Join(", ", ahead)}\n");
        }
        AudioSource music = UnityEngine.Object.FindObjectOfType<AudioBGMControl>()?.GetComponent<AudioSource>();
        if (music != null) s.Append($"  music {music.clip?.name} at {music.volume:0.00}\n");
        s.Append($"  coins {MontaroManager.SaveObject.iDogeCoinCount}\n");
        s.Append("  sounds: " + (Engine.Sounds.Count == 0 ? "none" : string.Join(", ", Engine.Sounds)));
        // Clearing the list means each Show reports only the sounds played since the previous
        // Show.
        Engine.Sounds.Clear();
        return s.ToString();
    }
}
