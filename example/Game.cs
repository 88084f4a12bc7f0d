/*
 * Lets a console play the game by turning typed commands into input and reading the scene back as
 * text. Launch registers the scene builders once, passes on the bot and test flags, loads a scene
 * and, from the load screen, steps frames while collecting each new loading text. Run splits a
 * line into a command word and its arguments, turns it into Host input, pointer events or timed
 * steps, and answers with Screen. Find, Clickable and Covered decide which active object a name
 * means. Screen lists what is visible, then empties Host.Log so each printed line appears once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part: starts a scene, turns typed commands into the player's input, runs the frames
/// and prints what is on screen.
/// </summary>
public static class Game
{
    /// <summary>
    /// Set by the first Launch, so Scenes.Register, which also makes the clips that every button
    /// built by Build takes, runs once however often Launch is called.
    /// </summary>
    static bool registered;

    /// <summary>
    /// Starts SCENE afresh. From "Load Screen" it runs the frames of the loading, printing the
    /// percent as it rises, until the main scene has opened.
    /// </summary>
    public static string Launch(string scene = "Load Screen", bool bot = false, bool test = false)
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        // The Main Scene builder copies these flags into __Init__, so they are set before the
        // scene is loaded.
        Scenes.bot = bot;
        Scenes.test = test;
        Host.Reset();
        SceneManager.LoadScene(scene);
        StringBuilder shown = new StringBuilder();
        if (scene == "Load Screen")
        {
            string previous = null;
            // The Load Screen builder adds one LoadScreenControl, which index 0 picks up.
            LoadScreenControl loader = (LoadScreenControl)Object.FindObjectsOfType(typeof(LoadScreenControl))[0];
            // Runs at most 60 frames and stops early once the loader is destroyed, since a
            // destroyed engine object tests false; that is how leaving the load screen shows here.
            for (int frame = 0; frame < 60 && loader; frame++)
            {
                Host.Step();
                // The loader is tested again because the step just run may have destroyed it; only
                // changed texts are printed, so a percent that stays the same for several frames
                // gives one line.
                if (loader && loader.loadingText.text != previous)
                {
                    previous = loader.loadingText.text;
                    shown.AppendLine("Loading " + previous);
                }
            }
        }
        // One more frame runs for every scene, load screen or not, before the screen is read.
        Host.Step();
        return shown + Screen();
    }

    public static string Run(string line)
    {
        // Empty entries are dropped, so "click   Start" still gives the two words click and Start.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line changes nothing and just shows the screen again.
        if (words.Length == 0)
        {
            return Screen();
        }
        // The arguments are rejoined with single spaces, so names with spaces, such as Select
        // Level, reach Find whole.
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "click": Click(rest); break;
                case "hover": Pointer(rest, ExecuteEvents.pointerEnterHandler); break;
                case "leave": Pointer(rest, ExecuteEvents.pointerExitHandler); break;
                // Pads are numbered 1 to 6; a missing or non-numeric word fails here and is
                // reported by the catch below.
                case "tap": Tap(int.Parse(words[1])); break;
                // The source is always the first match; an optional fourth word picks the Nth
                // object with the target's name, and it is 1 when absent.
                case "drag": Drag(words[1], words[2], words.Length > 3 ? int.Parse(words[3]) : 1); break;
                // The field name is the single word after type; the remaining words, rejoined,
                // become the text, and with none the text is set empty.
                case "type": Find(words[1], 1, o => o.GetComponent<InputField>()).GetComponent<InputField>().text = string.Join(" ", words.Skip(2)); break;
                // The key is held for exactly one frame and released on the next, while keydown
                // and keyup leave it held across commands.
                case "key": Host.SetKey(Key(words[1]), true); Host.Step(); Host.SetKey(Key(words[1]), false); Host.Step(); break;
                case "keydown": Host.SetKey(Key(words[1]), true); Host.Step(); break;
                case "keyup": Host.SetKey(Key(words[1]), false); Host.Step(); break;
                // Every word between axis and the last is the axis name, and the last is the
                // value: "axis Mouse X 0.5" sets Mouse X to 0.5.
                case "axis": Host.SetAxis(string.Join(" ", words.Skip(1).Take(words.Length - 2)), Number(words[^1])); Host.Step(); break;
                case "button": Host.SetButton(rest, true); Host.Step(); Host.SetButton(rest, false); Host.Step(); break;
                case "gui": Host.ClickGui(rest); Host.Step(); break;
                // The number goes to the same timed Host.Step that Click uses.
                case "wait": Host.Step(Number(rest)); break;
                case "look": break;
                // An unknown word returns only this message, without the screen.
                default: return "Unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            return e.Message + "\n" + Screen();
        }
        return Screen();
    }

    static float Number(string text)
    {
        // Invariant culture, so "0.5" parses with a dot whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static KeyCode Key(string name)
    {
        // Case is ignored: "space" and "Space" give the same KeyCode.
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    /// <summary>
    /// "NAME [N]": the Nth active object of that name that passes the test, counted from 1.
    /// </summary>
    static GameObject Find(string name, int n, Func<GameObject, bool> test)
    {
        // Matches are counted in Host.Objects order after the test, so n = 2 with Clickable picks
        // the second clickable object of that name, passing over covered ones.
        GameObject found = Host.Objects.Where(o => o.activeInHierarchy && o.name == name && test(o)).Skip(n - 1).FirstOrDefault();
        if (!found)
        {
            // The index shows only above 1, e.g. "Nothing on screen called Back 2".
            throw new ArgumentException("Nothing on screen called " + name + (n > 1 ? " " + n : string.Empty));
        }
        return found;
    }

    static GameObject Find(string nameAndIndex, Func<GameObject, bool> test)
    {
        string[] words = nameAndIndex.Split(' ');
        int n;
        // A last word that parses as a number is taken as the index, so "Back 2" means the second
        // Back; a name that itself ends in a number, such as Pad 1, is read the same way, as Pad
        // with index 1.
        if (words.Length > 1 && int.TryParse(words[^1], out n))
        {
            return Find(string.Join(" ", words.Take(words.Length - 1)), n, test);
        }
        return Find(nameAndIndex, 1, test);
    }

    static bool Clickable(GameObject o)
    {
        // Button and Toggle both handle pointer clicks, so both count, unless something is drawn
        // over them.
        return o.GetComponent<IPointerClickHandler>() != null && !Covered(o);
    }

    /// <summary>
    /// A click lands on what is drawn on top: an active later sibling of the object, or of one of
    /// its parents, whose image covers the object's position takes it instead.
    /// </summary>
    static bool Covered(GameObject o)
    {
        Vector3 position = o.transform.position;
        // Climbs from the object to the root; at each level only siblings after the current node
        // are checked, since those are drawn later and so on top.
        for (Transform node = o.transform; node.parent; node = node.parent)
        {
            Transform parent = node.parent;
            bool after = false;
            foreach (Transform sibling in parent)
            {
                // Images carrying GraphicIgnoreRaycast, such as the stage's Haze, never cover
                // anything.
                if (after && sibling.gameObject.activeInHierarchy && (sibling.GetComponent<Image>() || sibling.GetComponent<RawImage>()) && !sibling.GetComponent<GraphicIgnoreRaycast>())
                {
                    RectTransform rect = sibling.GetComponent<RectTransform>();
                    Vector3 offset = position - sibling.position;
                    // The test is a box of sizeDelta centred on the sibling's position, with
                    // pivot, anchors and scale ignored: a 1200 by 100 cover hides a point 500
                    // across and 40 up from its centre, but not one 60 up. A zero size covers only
                    // its exact position.
                    if (rect && Mathf.Abs(offset.x) <= rect.sizeDelta.x / 2 && Mathf.Abs(offset.y) <= rect.sizeDelta.y / 2)
                    {
                        return true;
                    }
                }
                // Set on reaching the node, so siblings before it are never counted as covering.
                after |= sibling == node;
            }
        }
        return false;
    }

    /// <summary>
    /// A click goes through the event system, as a touch on a device would; the frames then run
    /// until a ButtonControl's delayed action has fired.
    /// </summary>
    static void Click(string name)
    {
        // Searches with Clickable, so "Back 2" counts only the clickable Backs.
        GameObject target = Find(name, Clickable);
        ExecuteEvents.Execute<IPointerClickHandler>(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        ButtonControl control = target.GetComponent<ButtonControl>();
        // Runs the ButtonControl's delay plus two frames at 60 per second, e.g. 0.5 + 0.033 s, so
        // its delayed onClick has fired; without one, a single frame.
        Host.Step(control ? control.delay + 2 / 60f : 1 / 60f);
    }

    static void Pointer<T>(string name, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
    {
        // Any active object that handles the event qualifies, covered or not.
        GameObject target = Find(name, o => o.GetComponent<T>() != null);
        ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), handler);
        Host.Step();
    }

    /// <summary>
    /// A touch for one frame on the screen point of pad P.
    /// </summary>
    static void Tap(int pad)
    {
        // FirstOrDefault gives null when no TabControl exists, and the engine's null test below
        // catches that.
        TabControl touch = (TabControl)Object.FindObjectsOfType(typeof(TabControl)).FirstOrDefault();
        if (!touch)
        {
            throw new ArgumentException("The pads are not on screen");
        }
        // Pad P is tabs[P - 1], projected through the touch camera; 0 or 7 throws
        // IndexOutOfRangeException, which Run reports.
        Vector3 point = touch.cameraView.WorldToScreenPoint(touch.tabs[pad - 1].position);
        Host.SetTouches(new Vector2(point.x, point.y));
        Host.Step();
        // Cleared after its one frame; the next command's frames run without the touch.
        Host.SetTouches();
    }

    static void Drag(string name, string target, int n)
    {
        Transform from = Find(name, 1, o => true).transform;
        Transform to = Find(target, n, o => true).transform;
        // Press at the source for one frame, move to the target for one, release, then one more
        // frame.
        Host.MousePosition = from.position;
        Host.SetMouseButton(0, true);
        Host.Step();
        Host.MousePosition = to.position;
        Host.Step();
        Host.SetMouseButton(0, false);
        Host.Step();
        Host.Step();
    }

    /// <summary>
    /// What is on screen: texts, clickable names in brackets, input fields, GUI labels, the music,
    /// the board with its tray, the chosen dancer and the dancers where they are shown, and what the
    /// game printed.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        List<string> buttons = new List<string>();
        // Only active objects are read, in Host.Objects order, which sets the order of the lines.
        foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy).ToList())
        {
            Text text = o.GetComponent<Text>();
            InputField field = o.GetComponent<InputField>();
            // Disabled or empty texts are left out; line breaks show as " / ".
            if (text && text.enabled && text.text.Length > 0)
            {
                screen.AppendLine(o.name + ": " + text.text.Replace("\n", " / "));
            }
            if (field)
            {
                // Input fields always print, an empty one as <>.
                screen.AppendLine(o.name + ": <" + field.text + ">");
            }
            if (Clickable(o))
            {
                Toggle toggle = o.GetComponent<Toggle>();
                // Toggles also show their state, e.g. [Camera Toggle off].
                buttons.Add("[" + o.name + (toggle ? (toggle.isOn ? " on" : " off") : string.Empty) + "]");
            }
        }
        if (buttons.Count > 0)
        {
            screen.AppendLine(string.Join(" ", buttons));
        }
        foreach (string label in Host.Labels)
        {
            screen.AppendLine("GUI: " + label);
        }
        SelectDanceMoves moves = SelectDanceMoves.selectDanceMoves;
        // The board lines appear only while the dance-move screen is rendered; each slot shows its
        // first child token or the word empty, and the tray lists only cells still holding a
        // token.
        if (moves && moves.rendered)
        {
            screen.AppendLine("Slots: " + string.Join(", ", moves.slots.Select(s => s.name + " " + (s.childCount > 0 ? Token(s.GetChild(0)) : "empty"))));
            Transform tray = moves.transform.Cast<Transform>().First(t => t.name == "Tray");
            screen.AppendLine("Tray: " + string.Join(", ", tray.Cast<Transform>().Where(cell => cell.childCount > 0).Select(cell => Token(cell.GetChild(0)))));
        }
        CharacterSelectControl dancers = CharacterSelectControl.characterSelectControl;
        // Shown only while the dancer screen's first child is active and the player slot holds a
        // dancer; "(Clone)" is cut, so "Dancer A(Clone)" prints as Dancer A.
        if (dancers && dancers.transform.GetChild(0).gameObject.activeSelf && dancers.playerSlot.childCount > 0)
        {
            screen.AppendLine("Dancer: " + dancers.playerSlot.GetChild(0).name.Replace("(Clone)", string.Empty));
        }
        // Only active notes with a pad assigned, each with its distance to two decimals.
        List<string> notes = Host.Objects.Select(o => o.GetComponent<NoteControl>()).Where(n => n && n.gameObject.activeInHierarchy && n.tab).Select(n => n.tab.name + " " + n.distance.ToString("F2", CultureInfo.InvariantCulture)).ToList();
        if (notes.Count > 0)
        {
            screen.AppendLine("Notes: " + string.Join(", ", notes));
        }
        PlayerControl player = PlayerControl.playerControl;
        if (player && player.animationControl && player.animationControl.playingAnimation)
        {
            screen.AppendLine("Dancers: " + player.animationControl.currentAnimation);
        }
        PlayMusic music = PlayMusic.playMusic;
        if (music && music.music && music.music.clip)
        {
            // Muted depends on the shared PlayMusic.volume being exactly 0, not on the audio
            // source.
            screen.AppendLine("Music: " + music.music.clip.name + (music.music.isPlaying ? string.Empty : " (stopped)") + (PlayMusic.volume == 0 ? " (muted)" : string.Empty));
        }
        foreach (LevelRecorder recorder in Object.FindObjectsOfType(typeof(LevelRecorder)))
        {
            if (recorder.level.noteTimes != null)
            {
                // One entry per recorded time, paired by index with the level's button array.
                screen.AppendLine("Chart: " + string.Join(", ", recorder.level.noteTimes.Select((t, i) => "pad " + recorder.level.button[i] + " at " + t.ToString("F2", CultureInfo.InvariantCulture))));
            }
        }
        foreach (Camera3DPath path in Object.FindObjectsOfType(typeof(Camera3DPath)))
        {
            if (path.GetComponent<CameraRecorder>())
            {
                // A path whose time array is still null counts as 0 keys, as in the Camera
                // Recorder scene.
                screen.AppendLine("Camera at " + path.transform.position + ", path of " + (path.time == null ? 0 : path.time.Length) + " keys");
            }
        }
        foreach (string printed in Host.Log)
        {
            screen.AppendLine("> " + printed);
        }
        // Emptied so each line the game printed shows once.
        Host.Log.Clear();
        return screen.ToString();
    }

    // A move token as the board lines show it: its name and its texture.
    static string Token(Transform token)
    {
        return token.name + " (" + token.GetComponent<RawImage>().texture.name + ")";
    }
}
