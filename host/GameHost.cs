/*
 * Runs the game without a player: Boot resets the engine and the phone bridge, registers the two
 * scene builders and loads the splash scene. Execute turns one typed line into engine frames,
 * UIEventListener callbacks on a single active object found by the end of its path, or Input key
 * and mouse state held across stepped frames. Show prints the active tree under each "UI Root".
 * Missing arguments, bad numbers and unknown key names come back as an "error:" line, while any
 * other exception is logged and the command prints nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine player's part: builds the scenes in code, steps frames and feeds the typed
/// commands as input. The program and the tests both drive the game through it.
/// </summary>
public class GameHost
{
    public const string SplashScene = "Splash";
    public const string GameScene = "Game";

    /// <summary>
    /// Static, so it outlives each Boot: the server is started on the first call only and then
    /// reused, and its Url is copied into GameDef.ServerUrl on every boot.
    /// </summary>
    private static Server.GameServer ms_server;

    public bool Quit { get; private set; }

    /// <summary>Starts the program afresh: a new world holding the splash scene.</summary>
    public void Boot()
    {
        // Both resets run before the scenes are registered, so a second Boot starts from an empty
        // world.
        Engine.Reset();
        Android.PhoneActivity.Reset();
        Quit = false;
        if (ms_server == null)
            ms_server = Server.GameServer.Start(Utils.UnixNowTicksInSecond);
        GameDef.ServerUrl = ms_server.Url;
        Engine.RegisterScene(SplashScene, BuildSplashScene);
        Engine.RegisterScene(GameScene, BuildGameScene);
        Application.LoadLevel(SplashScene);
        // One frame is stepped so the splash objects exist before the first command runs.
        Engine.Step();
    }

    private static GameObject BuildUIRoot()
    {
        // Show finds roots by this exact name, so renaming it hides the scene from Show.
        GameObject root = new GameObject("UI Root");
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = root.transform;
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        return root;
    }

    private static void Instantiate(string view, GameObject parent)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(view));
        // Dropping the "(Clone)" suffix lets FindActive paths use the resource's name, as in
        // "LoginWindow/...".
        go.name = go.name.Replace("(Clone)", string.Empty);
        go.transform.parent = parent.transform;
    }

    private static void BuildSplashScene()
    {
        Instantiate("ui/SplashScreen", BuildUIRoot());
    }

    /// <summary>
    /// The game scene: the UI root with its camera and the FPS label, the object tagged Game,
    /// the phone's bridge objects, and the loading and login windows.
    /// </summary>
    private static void BuildGameScene()
    {
        GameObject root = BuildUIRoot();
        GameObject fps = new GameObject("FPS");
        fps.transform.parent = root.transform;
        UILabel label = fps.AddComponent<UILabel>();
        fps.AddComponent<FPS>().InfoLabel = label;

        new GameObject("Game").tag = "Game";
        new GameObject("PluginResponse").AddComponent<PluginResponse>();
        new GameObject("PluginRequest").AddComponent<PluginRequest>();
        Instantiate("ui/LoadingWindow", root);
        Instantiate("ui/LoginWindow", root);
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public string Execute(string line)
    {
        // Empty entries are removed, so repeated spaces between words are harmless. A blank line
        // or one starting with '#' prints nothing.
        string[] args = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0 || args[0].StartsWith("#"))
            return string.Empty;
        try
        {
            switch (args[0])
            {
                case "wait": Engine.Run(Number(args[1])); return string.Empty;
                // The count is truncated to an int, so zero or a negative count steps no frame.
                case "frames": for (int i = (int)Number(args[1]); i > 0; --i) Engine.Step(); return string.Empty;
                case "click": return Click(args[1]);
                // Any third word other than "down" releases the press.
                case "press": return Press(args[1], args[2] == "down");
                case "drag": return Drag(args[1], Number(args[2]));
                // The text is everything after the second word, re-split with a limit of 3 so that
                // its inner spaces are kept. "type Name hello world" gives "hello world", and a
                // missing text gives an empty string.
                case "type": return Type(args[1], line.Trim().Split(new[] { ' ' }, 3).ElementAtOrDefault(2) ?? string.Empty);
                // The key name is matched ignoring case. An unknown name throws ArgumentException,
                // which the first catch turns into an error line.
                case "key": return Key((KeyCode)Enum.Parse(typeof(KeyCode), args[1], true));
                case "tap": return Tap(Number(args[1]), Number(args[2]));
                case "show": return Show();
                case "quit": Quit = true; return string.Empty;
            }
            return "error: unknown command " + args[0];
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // An absent argument (IndexOutOfRange), a non-number (Format) or an unknown key
            // (Argument) is reported to the caller rather than logged.
            return "error: " + e.Message;
        }
        catch (Exception e)
        {
            // As the engine does, an exception in a handler is logged and the program goes on.
            Debug.LogError(e.ToString());
            return string.Empty;
        }
    }

    /// <summary>
    /// Program's read loop stops on either the quit command or the engine quitting by itself.
    /// </summary>
    public bool HasQuit { get { return Quit || Engine.HasQuit; } }

    private static float Number(string s)
    {
        // Invariant culture makes "0.5" parse the same whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>The one active object whose path ends with name (NAME#N: the Nth of several that match,
    /// such as the rows of a list, in tree order); null and an error line else.</summary>
    public GameObject FindActive(string name, out string error)
    {
        // The '#' must come after the first character to count as an index, so "#2" is treated as
        // a plain name.
        int hash = name.LastIndexOf('#');
        // N counts from 1: "Row#2" gives index 1 and the path "Row". A non-numeric N throws
        // FormatException and becomes an error line.
        int index = hash > 0 ? int.Parse(name.Substring(hash + 1)) - 1 : -1;
        string path = hash > 0 ? name.Substring(0, hash) : name;
        List<GameObject> found = new List<GameObject>();
        // The roots are copied to a list before the walk.
        foreach (GameObject root in Engine.Roots.ToList())
            Collect(root.transform, string.Empty, path, found);
        if (index >= 0)
            found = index < found.Count ? found.GetRange(index, 1) : new List<GameObject>();
        // The error line gives the count for both cases, none and several.
        error = found.Count == 1 ? null
            : string.Format("error: {0} active objects match '{1}'", found.Count, name);
        return found.Count == 1 ? found[0] : null;
    }

    private static void Collect(Transform t, string parentPath, string name, List<GameObject> found)
    {
        // An inactive object cuts off its whole subtree, even children whose own flag is on.
        if (!t.gameObject.activeSelf)
            return;
        string path = parentPath + "/" + t.name;
        // Prefixing "/" keeps "Btn" from matching "OkBtn". The name may itself hold slashes:
        // "AnchorCenter/btn_watch" matches "/UI Root/AdWindow/AnchorCenter/btn_watch".
        if (path.EndsWith("/" + name))
            found.Add(t.gameObject);
        for (int i = 0; i < t.childCount; ++i)
            Collect(t.GetChild(i), path, name, found);
    }

    /// <summary>Fires on the one active object matching name and its listener (null if none), then steps a frame.</summary>
    private string Fire(string name, Action<GameObject, UIEventListener> fire)
    {
        string error;
        GameObject go = FindActive(name, out error);
        if (go == null)
            return error;
        // The listener may be null. Each callback is null-conditional, so an object without one
        // still gets its frame stepped.
        fire(go, go.GetComponent<UIEventListener>());
        Engine.Step();
        return string.Empty;
    }

    private string Click(string name)
    {
        return Fire(name, (go, listener) =>
        {
            // A click is replayed as press down, press up, then click, in that order.
            listener?.onPress?.Invoke(go, true);
            listener?.onPress?.Invoke(go, false);
            listener?.onClick?.Invoke(go);
        });
    }

    private string Press(string name, bool down)
    {
        return Fire(name, (go, listener) => listener?.onPress?.Invoke(go, down));
    }

    private string Drag(string name, float dx)
    {
        // The start position is read before the object is found. The mouse moves dx along x for
        // one stepped frame between drag start and drag end, then goes back.
        Vector3 start = Input.mousePosition;
        return Fire(name, (go, listener) =>
        {
            listener?.onDragStart?.Invoke(go);
            Input.SetMousePosition(new Vector3(start.x + dx, start.y, start.z));
            Engine.Step();
            listener?.onDragEnd?.Invoke(go);
            Input.SetMousePosition(start);
        });
    }

    private string Type(string name, string text)
    {
        string error;
        GameObject go = FindActive(name, out error);
        UIInput input = go == null ? null : go.GetComponent<UIInput>();
        // FindActive's error comes first. Only a found object lacking a UIInput gets its own
        // message.
        if (input == null)
            return error ?? "error: no input at " + name;
        input.value = text;
        // The label is set directly, so Show and the screen reflect the text without the input
        // processing it.
        if (input.label != null)
            input.label.text = text;
        Engine.Step();
        return string.Empty;
    }

    private static string Key(KeyCode key)
    {
        // The key stays down for one frame and up for the next, so both the press and the release
        // are seen.
        Input.SetKey(key, true);
        Engine.Step();
        Input.SetKey(key, false);
        Engine.Step();
        return string.Empty;
    }

    private static string Tap(float x, float y)
    {
        // x and y are screen coordinates for button 0, held down for one frame.
        Input.SetMousePosition(new Vector3(x, y, 0));
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Engine.Step();
        return string.Empty;
    }

    /// <summary>The active objects under the UI root, with what their widgets show.</summary>
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Engine.Roots.ToList())
        {
            if (root.name == "UI Root")
                Print(root.transform, 0, sb);
        }
        // TrimEnd drops the newline after the last object.
        return sb.ToString().TrimEnd();
    }

    private static void Print(Transform t, int depth, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        if (!go.activeSelf)
            return;
        // Two spaces of indent per level of depth.
        sb.Append(' ', depth * 2).Append(t.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
            sb.Append(" \"").Append(label.text).Append('"');
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
            sb.Append(" [").Append(sprite.spriteName).Append(']');
        UISlider slider = go.GetComponent<UISlider>();
        // Up to two decimals: 0.333 prints "=0.33" and 1 prints "=1".
        if (slider != null)
            sb.Append(" =").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        UIInput input = go.GetComponent<UIInput>();
        if (input != null)
            sb.Append(" <").Append(input.value).Append('>');
        sb.AppendLine();
        for (int i = 0; i < t.childCount; ++i)
            Print(t.GetChild(i), depth + 1, sb);
    }
}
