// The host's part: starts the splash scene and carries out the commands (scene, type, key, tap,
// swipe, back, wait, answer, show, prompt, invite) by feeding the engine stand-in's input and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>Extra words of the last `scene` command (a level, a size...).</summary>
    public static string[] SceneArgs = new string[0];
    /// <summary>What a swipe in the current scene calls, by direction.</summary>
    public static readonly Dictionary<string, Signal> Swipes = new Dictionary<string, Signal>();

    public static void Start(int? seed)
    {
        Engine.Reset();
        if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
        Engine.SceneBuilder = name => { Swipes.Clear(); Scenes.Build(name); };
        Engine.LoadScene("Splash");
    }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "scene": LoadScene(words.Skip(1).ToArray()); break;
            case "type":
                if (TouchScreenKeyboard.Current != null) { TouchScreenKeyboard.Current.text += rest; Engine.Frame(); }
                else foreach (char c in rest) PressKey(c == ' ' ? "space" : c.ToString().ToLowerInvariant());
                break;
            case "key":
                if (TouchScreenKeyboard.Current != null && rest == "ok") { TouchScreenKeyboard.Current.Close(); Engine.Frame(); }
                else if (TouchScreenKeyboard.Current != null && (rest == "clear" || rest == "back"))
                { var t = TouchScreenKeyboard.Current.text; TouchScreenKeyboard.Current.text = rest == "clear" || t == "" ? "" : t.Substring(0, t.Length - 1); Engine.Frame(); }
                else PressKey(rest);
                break;
            case "tap": Tap(rest); break;
            case "swipe":
                if (!Swipes.TryGetValue(rest, out var signal)) return "no swipe " + rest + " here\n";
                signal.Invoke(); Engine.Frame(); break;
            case "back": Engine.PressKey(KeyCode.Escape); Flush(); break;
            case "wait": Engine.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "answer":
                Reign.MessageBoxManager.Answer((Reign.MessageBoxResult)Enum.Parse(typeof(Reign.MessageBoxResult), rest, true));
                Engine.Frame(); break;
            case "show": return Show();
            case "invite": GooglePlayGames.TurnBasedStandIn.Invite(rest); Engine.Frame(); break;
            case "prompt": // the answer to the phone's name prompt: a name, or cancel
                if (!AndroidJavaClass.AnswerPrompt(rest == "cancel" ? null : rest)) return "no prompt open\n";
                Engine.Frame(); break;
            default: return "unknown command: " + words[0] + "\n";
        }
        return "";
    }

    /// <summary>What a menu button does: sets the mode, then loads the scene.</summary>
    static void LoadScene(string[] words)
    {
        var extra = new List<string>();
        foreach (var w in words.Skip(1))
        {
            if (int.TryParse(w, out _)) extra.Add(w); // a number is a level or a size, not a mode
            else if (Enum.TryParse<ModeGame>(w, out var mode)) GameStateManager.GetModeGame = mode;
            else if (Enum.TryParse<ExtensionMode>(w, out var ext)) GameStateManager.GetExtensionMode = ext;
            else extra.Add(w);
        }
        SceneArgs = extra.ToArray();
        Application.LoadLevel(words[0]);
        Engine.Frame();
    }

    /// <summary>A touch on the on-screen key of that name, at the key's place.</summary>
    static void PressKey(string name)
    {
        var key = Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<KeyboardInputHit>() != null);
        if (key == null) { Console.Error.WriteLine("no key " + name); return; }
        Engine.Tap(Camera.main.WorldToScreenPoint(key.transform.position));
        Flush();
    }

    static void Flush() { while (Engine.InputPending) Engine.Frame(); Engine.Frame(); }

    /// <summary>A click on an object: mouse down, up, and up-as-button.</summary>
    static void Tap(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) { Console.Error.WriteLine("no object " + name); return; }
        // a touch-driven object (KeyboardInputHit) gets a touch at its place
        if (go.GetComponent<KeyboardInputHit>() != null) { Engine.Tap(Camera.main.WorldToScreenPoint(go.transform.position)); Flush(); return; }
        go.SendMessage("OnMouseDown");
        go.SendMessage("OnMouseUp");
        go.SendMessage("OnMouseUpAsButton");
        Engine.Frame();
    }

    /// <summary>The scene name, every visible text, and the pictures that carry meaning.</summary>
    public static string Show()
    {
        var sb = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
        foreach (var go in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var tm = go.GetComponent<TextMesh>();
            if (tm != null && tm.text != "") sb.Append(go.name + ": " + tm.text.Replace("\n", "\\n") + "\n");
            var ui = go.GetComponent<UnityEngine.UI.Text>();
            if (ui != null && ui.text != "") sb.Append(go.name + ": " + ui.text.Replace("\n", "\\n") + "\n");
            var input = go.GetComponent<UnityEngine.UI.InputField>();
            if (input != null && input.text != "") sb.Append(go.name + ": " + input.text + "\n");
            var sr = go.GetComponent<SpriteRenderer>();
            if (sr != null && sr.sprite != null)
                sb.Append(go.name + ": [sprite " + sr.sprite.name + "] at (" + go.transform.position.x.ToString("0.##") + ", " + go.transform.position.y.ToString("0.##") + ")"
                    + (go.transform.localScale.x != go.transform.localScale.y ? " width " + go.transform.localScale.x.ToString("0.##") : "") + "\n"); // a bar
        }
        return sb.ToString();
    }
}
