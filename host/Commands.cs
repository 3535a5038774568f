// The player's and the physics engine's part, one command a line. Execute()
// runs one line and prints what it has to say; every command except show, pref and quit then runs
// at least one frame. Tests drive the game with the same calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MoreMountains.HighroadEngine;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// One-line summary of every verb Execute accepts.
    /// </summary>
    public const string Help =
        "commands: wait S | click Class.method [n] | key Escape | hold NAME | release NAME | type NAME TEXT | " +
        "enter|exit|hit|stay|leave NAME [CAR] | lap [CAR] | drift N | seed N | show NAME | pref KEY | quit";

    static void Say(string line) { Console.WriteLine(line); }

    /// <summary>Runs one command line. Returns false when the program should stop (quit, or the game quit).</summary>
    public static bool Execute(string line)
    {
        // Only line ends and leading blanks are removed. The leading trim matters because show and
        // type later cut the raw line by position, which assumes it starts with the command word.
        line = (line ?? "").TrimEnd('\r', '\n').TrimStart();
        // Blank lines and lines starting with # run no frame; they only report whether the game
        // has already asked to quit.
        if (line.Trim().Length == 0 || line.StartsWith("#")) return !Engine.quitRequested;
        // Splitting on spaces and tabs drops empty entries, so "click  A.b   2" still gives three
        // words; only the first two arguments are kept here.
        var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        var command = words[0];
        string arg = words.Length > 1 ? words[1] : null;
        string arg2 = words.Length > 2 ? words[2] : null;
        switch (command)
        {
            case "quit":
                return false;
            case "show":
                // Everything after the first space is the name, so "show Start Button" looks up an
                // object called "Start Button".
                if (arg == null) Say("usage: show NAME"); else Say(Show(line.Substring(line.IndexOf(' ') + 1).Trim()));
                return true;
            case "pref":
                if (arg == null) Say("usage: pref KEY"); else Say(Pref(arg));
                return true;
            case "wait":
                float seconds;
                // A bad or negative number prints usage but still runs one frame. Anything shorter
                // than one frame, including 0, runs exactly one frame; longer waits go to
                // Engine.Run.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                {
                    Say("usage: wait S");
                    Engine.Frame();
                }
                else if (seconds < Engine.frameLength) Engine.Frame();
                else Engine.Run(seconds);
                break;
            case "click":
                Click(arg, arg2);
                Engine.Frame();
                break;
            case "key":
                KeyCode key;
                // Key names match case-insensitively, so "key escape" works. A refused key still
                // runs the two frames below.
                if (arg == null || !Enum.TryParse(arg, true, out key)) Say("refused: key: unknown key " + arg);
                else Engine.PressKey(key);
                // Down on the first frame, up on the second.
                Engine.Frame();
                Engine.Frame();
                break;
            case "hold":
            case "release":
                Hold(arg, command == "hold");
                Engine.Frame();
                break;
            case "type":
                Type(line);
                Engine.Frame();
                break;
            case "enter":
            case "exit":
            case "hit":
            case "stay":
            case "leave":
                Meet(command, arg, arg2);
                Engine.Frame();
                break;
            case "lap":
                Lap(arg);
                Engine.Frame();
                break;
            case "drift":
                Drift(arg);
                Engine.Frame();
                break;
            case "seed":
                int seed;
                // Reseeding UnityEngine.Random makes later random picks repeat from run to run for
                // the same N.
                if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out seed)) UnityEngine.Random.InitState(seed);
                else Say("usage: seed N");
                Engine.Frame();
                break;
            // An unknown verb prints the help text and runs no frame.
            default:
                Say("unknown command: " + command);
                Say(Help);
                return !Engine.quitRequested;
        }
        // Application.Quit sets Engine.quitRequested, so a game that quits ends the loop after
        // this command's frames.
        return !Engine.quitRequested;
    }

    // ---------------------------------------------------------------- lookups

    /// <summary>
    /// The object called NAME: by name, else by tag; an active one (in the active level) before an
    /// inactive one, then the first in creation order.
    /// </summary>
    public static GameObject Find(string name)
    {
        if (name == null) return null;
        // The truth test drops null entries before the four passes below.
        var all = Engine.objects.Where(g => g).ToList();
        // Names always win over tags, and within each, active wins. For example, an inactive
        // object named Coin is returned before an active one tagged Coin.
        return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy)
            ?? all.FirstOrDefault(g => g.name == name)
            ?? all.FirstOrDefault(g => g.tag == name && g.activeInHierarchy)
            ?? all.FirstOrDefault(g => g.tag == name);
    }

    /// <summary>
    /// Holds successful lookups only; an unknown name rescans every loaded assembly each time.
    /// </summary>
    static readonly Dictionary<string, System.Type> types = new Dictionary<string, System.Type>();

    /// <summary>A script class by its name (or full name), from the loaded assemblies.</summary>
    public static System.Type ScriptType(string name)
    {
        System.Type t;
        if (types.TryGetValue(name, out t)) return t;
        // An assembly that cannot load all its types still contributes the ones that loaded. The
        // first MonoBehaviour subclass matching either the short or the full name wins.
        t = AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
            .FirstOrDefault(x => typeof(MonoBehaviour).IsAssignableFrom(x) && (x.Name == name || x.FullName == name));
        if (t != null) types[name] = t;
        return t;
    }

    /// <summary>The live script of that class: the first one (in creation order) whose object is active.</summary>
    public static MonoBehaviour LiveScript(System.Type type, out GameObject inactiveHolder)
    {
        inactiveHolder = null;
        // Walks a copy of the object list in creation order. Subclasses of type match too, because
        // IsInstanceOfType is used.
        foreach (var g in Engine.objects.ToList())
            foreach (var c in g.GetComponents<MonoBehaviour>())
                if (type.IsInstanceOfType(c))
                {
                    if (g.activeInHierarchy) return c;
                    // Only the first inactive holder is kept, so the refusal names one object. It
                    // stays null when no instance exists at all, which lets Click tell "not
                    // active" from "none in this scene".
                    if (inactiveHolder == null) inactiveHolder = g;
                }
        return null;
    }

    // ---------------------------------------------------------------- commands

    /// <summary>A tap on a button bound to that public method of the live script.</summary>
    public static void Click(string target, string number)
    {
        // The last dot splits class from method, so "Ns.Shop.Buy" looks for class "Ns.Shop"
        // (matched by full name) and method "Buy". A dot at either end is rejected.
        int dot = target == null ? -1 : target.LastIndexOf('.');
        if (dot <= 0 || dot == target.Length - 1) { Say("usage: click Class.method [n]"); return; }
        string className = target.Substring(0, dot), method = target.Substring(dot + 1);
        float n = 0;
        bool hasArg = number != null;
        // n parses with the invariant culture, so a fraction is always written with a dot, as in
        // 2.5.
        if (hasArg && !float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out n)) { Say("refused: click " + target + ": n must be a number"); return; }
        var type = ScriptType(className);
        if (type == null) { Say("refused: click " + target + ": no script class " + className); return; }
        // With n, the method must take one float, or one int when n is whole: "Buy 2" matches
        // Buy(int) but "Buy 2.5" does not. Without n, it must take no parameters. The first match
        // in reflection order is used.
        var mi = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == method &&
            (hasArg ? m.GetParameters().Length == 1 && (m.GetParameters()[0].ParameterType == typeof(float) || m.GetParameters()[0].ParameterType == typeof(int) && n == (int)n) : m.GetParameters().Length == 0));
        if (mi == null) { Say("refused: click " + target + ": " + className + " has no public method " + method + (hasArg ? "(number)" : "()")); return; }
        GameObject inactive;
        var script = LiveScript(type, out inactive);
        if (script == null)
        {
            Say("refused: click " + target + ": " + (inactive != null ? "its object " + inactive.name + " is not active" : "no " + className + " in this scene"));
            return;
        }
        // A whole n is cast to int for an int parameter and passed as a float otherwise.
        if (hasArg) Engine.Call(script, method, mi.GetParameters()[0].ParameterType == typeof(int) ? (object)(int)n : n); else Engine.Call(script, method);
    }

    /// <summary>Presses (hold) or lets go (release) an RCC_UIController button.</summary>
    public static void Hold(string name, bool pressing)
    {
        var g = Find(name);
        var button = g ? g.GetComponent<RCC_UIController>() : null;
        // A missing object and an object without RCC_UIController get the same refusal.
        if (button == null) { Say("refused: " + (pressing ? "hold " : "release ") + name + ": no such button"); return; }
        // Only the flag is set and nothing here clears it, so a hold lasts across frames until a
        // release.
        button.pressing = pressing;
    }

    /// <summary>`type NAME TEXT`: sets the Text of that object (or of its first child with a Text).</summary>
    public static void Type(string line)
    {
        // Skips the four letters of "type" and the blanks after them. The name runs to the next
        // space and the text is the rest, spaces kept: "type Label  hi" gives name Label and text
        // " hi", and "type Label" clears the text.
        var rest = line.Length > 4 ? line.Substring(4).TrimStart(' ', '\t') : "";
        int space = rest.IndexOf(' ');
        string name = space < 0 ? rest : rest.Substring(0, space);
        string text = space < 0 ? "" : rest.Substring(space + 1);
        if (name.Length == 0) { Say("usage: type NAME TEXT"); return; }
        var g = Find(name);
        if (!g) { Say("refused: type " + name + ": not found"); return; }
        var t = g.GetComponent<Text>();
        // Only direct children are searched, in child order; grandchildren are not.
        if (t == null)
            foreach (Transform child in g.transform)
                if ((t = child.GetComponent<Text>()) != null) break;
        if (t == null) { Say("refused: type " + name + ": no Text there"); return; }
        t.text = text;
    }

    /// <summary>
    /// The car (the Player, or the object named or tagged CAR) meets object NAME: the physics
    /// message goes to the car's scripts, then to the object's, each with the other's Collider
    /// (triggers) or a new Collision (collisions).
    /// </summary>
    public static void Meet(string kind, string name, string carName)
    {
        // Without CAR, the Player tag picks the car; with CAR, Find accepts a name or a tag.
        var car = carName == null ? GameObject.FindWithTag("Player") : Find(carName);
        var other = Find(name);
        string what = kind + " " + name + (carName == null ? "" : " " + carName);
        // Both sides must be active in the hierarchy, or nothing is sent.
        if (!car || !car.activeInHierarchy) { Say("refused: " + what + ": no active car " + (carName ?? "(Player)")); return; }
        if (!other || !other.activeInHierarchy) { Say("refused: " + what + ": no active object " + name); return; }
        switch (kind)
        {
            case "enter": Trigger(car, other, "OnTriggerEnter", what); break;
            case "exit": Trigger(car, other, "OnTriggerExit", what); break;
            case "hit": Collide(car, other, "OnCollisionEnter"); break;
            case "stay": Collide(car, other, "OnCollisionStay"); break;
            case "leave": Collide(car, other, "OnCollisionExit"); break;
        }
    }

    static void Trigger(GameObject car, GameObject other, string message, string what)
    {
        var carCollider = car.GetComponent<Collider>();
        var otherCollider = other.GetComponent<Collider>();
        // Triggers need a Collider on both objects, the car checked first; collisions below need
        // none.
        if (carCollider == null || otherCollider == null) { Say("refused: " + what + ": " + (carCollider == null ? car.name : other.name) + " has no Collider"); return; }
        // The car hears first, then the other object, each given the other's Collider.
        car.SendMessage(message, otherCollider);
        other.SendMessage(message, carCollider);
    }

    static void Collide(GameObject car, GameObject other, string message)
    {
        // Each side gets a new Collision whose gameObject is the other side.
        car.SendMessage(message, new Collision(other));
        other.SendMessage(message, new Collision(car));
    }

    /// <summary>The car enters every checkpoint of the active level in order (a frame each), then the finish line.</summary>
    public static void Lap(string carName)
    {
        var triggers = GameObject.FindWithTag("Triggers");
        if (!triggers) { Say("refused: lap: no active level with Triggers"); return; }
        // Checkpoints are the direct children of the Triggers object whose names parse as integers
        // above 0. They are taken in child order, not numeric order: children 2, 1, 0, finish give
        // 2 then 1.
        var checkpoints = triggers.transform.Cast<Transform>()
            .Where(t => { int k; return int.TryParse(t.name, out k) && k > 0; })
            .Select(t => t.name).ToList();
        foreach (var cp in checkpoints)
        {
            // A refused checkpoint only prints and the lap goes on. Each entry gets its own frame,
            // and a quit stops the lap early.
            Meet("enter", cp, carName);
            Engine.Frame();
            if (Engine.quitRequested) return;
        }
        // The finish is whatever Find returns for indicator, by name or tag. Execute then runs one
        // more frame after it.
        Meet("enter", "indicator", carName);
    }

    /// <summary>The player drifts and scores N points; `drift 0` stops drifting.</summary>
    public static void Drift(string number)
    {
        int n;
        if (!int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) { Say("usage: drift N"); return; }
        var car = CarBehaviour.instance;
        if (!car) { Say("refused: drift: no car in this scene"); return; }
        // Any n above 0 starts drifting and adds n, and 0 stops it and adds nothing. A negative n
        // also stops it and subtracts, so "drift -5" leaves drift_points 5 lower.
        car.Isdrifting = n > 0;
        car.drift_points += n;
    }

    /// <summary>What a player would see of object NAME.</summary>
    public static string Show(string name)
    {
        var g = Find(name);
        if (!g) return name + ": not found";
        // shown appears only when it differs from active. For example, an active object under an
        // inactive parent prints active=true shown=false.
        var parts = new List<string> { name + ":", "active=" + Lower(g.activeSelf) };
        if (g.activeSelf != g.activeInHierarchy) parts.Add("shown=" + Lower(g.activeInHierarchy));
        var text = g.GetComponent<Text>();
        var image = g.GetComponent<Image>();
        var raw = g.GetComponent<RawImage>();
        // A white Text reading 10 on object Score prints: Score: active=true text="10"
        // color=RGBA(1, 1, 1, 1).
        if (text != null) parts.Add("text=\"" + text.text + "\"");
        // An Image's colour fills the color slot; a Text's colour is printed only when there is no
        // Image.
        if (image != null)
        {
            parts.Add("color=" + image.color);
            parts.Add("sprite=" + (image.sprite ? image.sprite.name : "none"));
            parts.Add("fill=" + F(image.fillAmount));
        }
        else if (text != null) parts.Add("color=" + text.color);
        if (raw != null) parts.Add("texture=" + (raw.texture ? raw.texture.name : "none"));
        // Buttons, sliders and scrollbars all derive from Selectable, so a slider prints both
        // interactable and value.
        var selectable = g.GetComponent<Selectable>();
        if (selectable != null) parts.Add("interactable=" + Lower(selectable.interactable));
        var slider = g.GetComponent<Slider>();
        if (slider != null) parts.Add("value=" + F(slider.value));
        var scrollbar = g.GetComponent<Scrollbar>();
        if (scrollbar != null) parts.Add("value=" + F(scrollbar.value));
        var animator = g.GetComponent<Animator>();
        if (animator != null) parts.Add("animator=" + (animator.enabled ? "on" : "off") + (animator.lastState != null ? " state=" + animator.lastState : ""));
        var audio = g.GetComponent<AudioSource>();
        if (audio != null) parts.Add("audio=" + (audio.isPlaying ? "playing" : "stopped") + " clip=" + (audio.clip ? audio.clip.name : "none") + " volume=" + F(audio.volume));
        var renderer = g.GetComponent<Renderer>();
        if (renderer != null) parts.Add("paint=" + renderer.material.color);
        var button = g.GetComponent<RCC_UIController>();
        if (button != null) parts.Add("pressing=" + Lower(button.pressing));
        var camera = g.GetComponent<RCC_Camera>();
        if (camera != null) parts.Add("follows=" + (camera.playerCar ? camera.playerCar.name : "none") + " distance=" + F(camera.distance) + " height=" + F(camera.height) + " mode=" + camera.cameraMode);
        var mover = g.GetComponent<hoMove>();
        if (mover != null) parts.Add("stopped=" + Lower(mover.stopped) + " moving=" + Lower(mover.enabled));
        // Objects carrying WheelRotation report their Euler angles, so turning can be checked.
        if (g.GetComponent<WheelRotation>() != null) parts.Add("rotation=" + g.transform.eulerAngles);
        // Untagged objects print no tag.
        if (g.tag != "Untagged") parts.Add("tag=" + g.tag);
        return string.Join(" ", parts);
    }

    /// <summary>The saved value of a PlayerPrefs key: a getter of another type reads its default.</summary>
    public static string Pref(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return "pref " + key + ": not set";
        // A key saved by SetFloat with 0.5 prints: int 0, float 0.5, string "".
        return "pref " + key + ": int " + PlayerPrefs.GetInt(key) + ", float " + F(PlayerPrefs.GetFloat(key)) + ", string \"" + PlayerPrefs.GetString(key) + "\"";
    }

    /// <summary>
    /// At most three decimals, trailing zeros dropped, invariant culture: 2 prints 2, and one third
    /// prints 0.333.
    /// </summary>
    static string F(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

    /// <summary>
    /// Lowercase, unlike bool.ToString, which gives True and False.
    /// </summary>
    static string Lower(bool b) { return b ? "true" : "false"; }
}
