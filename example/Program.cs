// The host example: loads the game scene (or, with "tools", the tools scene) and plays it from typed
// commands that stand in for touches, clicks and the back key; one second of game time runs after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    static readonly Vector3 Middle = new Vector3(540, 960, 0);

    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "tools") Scenes.Tools(); else Scenes.Game();
        Run(1);
        string line;
        // Reading stops when a script asks to quit, when input ends, or on a line that reads
        // "quit" once trimmed.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Command(line);
    }

    public static void Run(float seconds)
    {
        // Sixty frames make one second, and the count is rounded: Run(0.5) gives 30 frames, while
        // Run(0) or a negative time gives none. A quit request stops the loop between frames.
        for (int i = 0; i < Math.Round(seconds * 60) && !Engine.quitRequested; i++) Engine.Frame();
    }

    /// <summary>Carries out one typed command, then lets one second of game time pass.</summary>
    public static void Command(string line)
    {
        // Words are split on single spaces. rest keeps everything after the first word, so a label
        // with spaces such as "Main menu" stays whole for click and tap.
        string[] words = line.Trim().Split(' ');
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "click": Click(rest); break;
            case "tap": Tap(rest); break;
            case "drag": Drag(Number(words[1]), Number(words[2])); break;
            case "twist": Twist(Number(words[1])); break;
            // Escape is set for exactly one frame and cleared again before the usual second runs.
            case "key":
                Input.Set(KeyCode.Escape, false, false);
                Engine.Frame();
                Input.Set(null, false, false);
                break;
            // Added to the second run after the switch, "wait 3" takes 2 + 1 = 3 seconds. "wait
            // 0.5" asks for a negative time, which runs no frames, so only the closing second
            // passes.
            case "wait": Run(Number(words[1]) - 1); break;
            case "show": Console.Write(rest == "" ? ShowScreen() : ShowObject(rest)); break;
            // An unknown command returns before the closing second, so game time stands still.
            default: Console.WriteLine("unknown command: " + line); return;
        }
        Run(1);
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>
    /// The list is copied on every read, so callers can iterate while scripts add, remove or hide
    /// objects.
    /// </summary>
    static IEnumerable<GameObject> Active { get { return Engine.AllObjects.Where(go => go.activeInHierarchy).ToList(); } }

    /// <summary>
    /// The first active Text on the button or below it, in Engine.AllObjects order, gives the
    /// label. A button with no such Text is known by its name.
    /// </summary>
    static string Label(Button button)
    {
        Text text = Active.Where(go => go.transform == button.transform || IsBelow(go.transform, button.transform))
            .Select(go => go.GetComponent<Text>()).FirstOrDefault(t => t != null);
        return text != null ? text.text : button.name;
    }

    static bool IsBelow(Transform t, Transform ancestor)
    {
        for (Transform p = t.parent; p != null; p = p.parent)
            if (p == ancestor) return true;
        return false;
    }

    static IEnumerable<Button> Buttons { get { return Active.Select(go => go.GetComponent<Button>()).Where(b => b != null).ToList(); } }

    static void Click(string label)
    {
        // A button matches by its label or its object name, and only when it is enabled and
        // interactable. The first match in object order is pressed.
        Button button = Buttons.FirstOrDefault(b => b.enabled && b.interactable && (Label(b) == label || b.name == label));
        if (button == null) { Console.WriteLine("no pressable button: " + label); return; }
        // Pointer-down handlers on the button run before the click listeners.
        IPointerDownHandler handler = button.GetComponent<IPointerDownHandler>();
        if (handler != null) handler.OnPointerDown(new PointerEventData());
        button.onClick.Invoke();
    }

    static void Tap(string name)
    {
        // GameObject.Find looks only among active objects.
        GameObject target = GameObject.Find(name);
        if (target == null) { Console.WriteLine("nothing to tap: " + name); return; }
        target.SendMessage("OnMouseDown");
    }

    static void Pointer(Action<EasyRotate> call)
    {
        foreach (GameObject go in Active)
            if (go.GetComponent<EasyRotate>() != null) call(go.GetComponent<EasyRotate>());
    }

    static readonly string[] Overlays = { "PauseMenu", "ShopMenu", "ThanksMenu", "LevelMenu", "DoorMenu" };

    /// <summary>One finger down mid-screen, moved at most 10 px a frame, lifted. On an open full-screen menu the UI takes the touch, and the gestures see none of it.</summary>
    static void Drag(float dx, float dy)
    {
        // With an overlay open, no finger event is sent at all, though the command's closing
        // second still runs.
        if (Active.Any(go => Overlays.Contains(go.name))) return;
        Input.mousePosition = Middle;
        // Finger-down, pointer-down and a one-frame press all happen at Middle before any
        // movement.
        Engine.SendMessageToAll("OnFingerDown", new FingerDownEvent());
        Pointer(e => e.OnPointerDown());
        Input.Set(null, true, false);
        Engine.Frame();
        Input.Set(null, false, false);
        // There is one step per 10 px of the longer axis, and at least one. For example, "drag 25
        // -5" gives ceil(2.5) = 3 steps, reaching (8.33, -1.67), (16.67, -3.33) and (25, -5).
        // "drag 0 0" still makes one motionless step.
        int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 10));
        for (int i = 1; i <= steps; i++)
        {
            Input.mousePosition = Middle + new Vector3(dx * i / steps, dy * i / steps, 0);
            // The first move is Started, and begin-drag fires once with it. Later moves are
            // Updated, and each is followed by a frame.
            Engine.SendMessageToAll("OnFingerMove", new FingerMotionEvent { Phase = i == 1 ? FingerMotionPhase.Started : FingerMotionPhase.Updated });
            if (i == 1) Pointer(e => e.onBeginDrag());
            Pointer(e => e.onDrag());
            Engine.Frame();
        }
        Engine.SendMessageToAll("OnFingerMove", new FingerMotionEvent { Phase = FingerMotionPhase.Ended });
        Engine.SendMessageToAll("OnFingerUp", new FingerUpEvent());
        Pointer(e => e.OnPointerUp());
        // The Ended move, finger-up and pointer-up share the final position, followed by a
        // one-frame release.
        Input.Set(null, false, true);
        Engine.Frame();
        Input.Set(null, false, false);
    }

    /// <summary>A two-finger twist, at most 10 degrees a frame.</summary>
    static void Twist(float degrees)
    {
        // Started and Ended each get a frame of their own, so a twist takes steps + 2 frames.
        Engine.SendMessageToAll("OnTwist", new TwistGesture { Phase = ContinuousGesturePhase.Started });
        Engine.Frame();
        // "twist 25" gives ceil(2.5) = 3 steps of 8.33 degrees. A negative angle keeps its sign in
        // every step, and "twist 0" sends one zero step.
        int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(degrees) / 10));
        for (int i = 0; i < steps; i++)
        {
            Engine.SendMessageToAll("OnTwist", new TwistGesture { Phase = ContinuousGesturePhase.Updated, DeltaRotation = degrees / steps });
            Engine.Frame();
        }
        Engine.SendMessageToAll("OnTwist", new TwistGesture { Phase = ContinuousGesturePhase.Ended });
        Engine.Frame();
    }

    static readonly string[] Screens = { "IntroVideo", "MainMenu", "LevelMenu", "GameMenu", "TutorialVideo", "DesignPanel", "PauseMenu", "ShopMenu", "ThanksMenu", "DoorMenu" };

    /// <summary>The active screens, the visible texts and buttons, and the shown cube's faces.</summary>
    public static string ShowScreen()
    {
        var lines = new List<string>();
        var active = Active.ToList();
        lines.Add("screens: " + string.Join(", ", active.Where(go => Screens.Contains(go.name)).Select(go => go.name)));
        var buttons = Buttons.ToList();
        // Texts on a button or below it are left out of the texts line, since they already show as
        // that button's label.
        var labels = new HashSet<Text>(buttons.SelectMany(b => active.Where(go => go.transform == b.transform || IsBelow(go.transform, b.transform)).Select(go => go.GetComponent<Text>())));
        // Empty texts are skipped. Every active input field follows as "field: ", even when it is
        // empty.
        lines.Add("texts: " + string.Join(" | ", active.Select(go => go.GetComponent<Text>()).Where(t => t != null && t.text != "" && !labels.Contains(t)).Select(t => t.text)
            .Concat(active.Select(go => go.GetComponent<InputField>()).Where(f => f != null).Select(f => "field: " + f.text))));
        // "(off)" marks exactly the buttons that Click refuses to press.
        lines.Add("buttons: " + string.Join(", ", buttons.Select(b => "[" + Label(b) + (b.enabled && b.interactable ? "" : " (off)") + "]")));
        if (GameLoop.Instance != null && GameLoop.Instance.cube != null && GameLoop.Instance.cube.gameObject.activeInHierarchy)
            lines.AddRange(Faces(GameLoop.Instance.cube));
        return string.Join(Environment.NewLine, lines) + Environment.NewLine;
    }

    /// <summary>Each face as a grid: an endpoint in capitals, a painted cell in lower case, open ".", blocked "#".</summary>
    public static IEnumerable<string> Faces(Cube cube)
    {
        // Face arrays hold n*n + 1 entries with index 0 unused, so a 3x3 cube's a has 10 entries
        // and sqrt(9) = 3.
        int n = (int)Math.Round(Math.Sqrt(cube.a.Length - 1));
        // The header row pads each face key to n characters, so it lines up with the row strings
        // below.
        yield return string.Join(" ", cube.cube.Keys.Select(side => side.PadRight(n)));
        // Row r shows cells r*n + 1 to r*n + n of every face; row 0 of a 3x3 face shows cells 1, 2
        // and 3.
        for (int row = 0; row < n; row++)
            yield return string.Join(" ", cube.cube.Values.Select(face => string.Concat(Enumerable.Range(row * n + 1, n).Select(k => Mark(face[k])))));
    }

    static char Mark(CubeCell cell)
    {
        if (cell.type == "close") return '#';
        // Any type other than "open" or "close" is shown by its first letter in capitals, so it
        // must not be empty.
        if (cell.type != "open") return char.ToUpper(cell.type[0]);
        // An open cell shows the first letter of downColor as written, so "red" gives r. An
        // unpainted cell shows ".".
        return cell.downColor == "" ? '.' : cell.downColor[0];
    }

    public static string ShowObject(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) return "no active object: " + name + Environment.NewLine;
        string text = name + ": position " + go.transform.position + ", angles " + go.transform.localEulerAngles + ", scale " + go.transform.localScale + Environment.NewLine;
        MeshFilter filter = go.GetComponent<MeshFilter>();
        if (filter != null && filter.sharedMesh != null)
        {
            Mesh mesh = filter.sharedMesh;
            text += "vertices " + string.Join(" ", mesh.vertices) + Environment.NewLine
                + "uvs " + string.Join(" ", mesh.uv) + Environment.NewLine
                + "colours " + string.Join(" ", mesh.colors) + Environment.NewLine;
        }
        return text;
    }
}
