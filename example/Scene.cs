/*
 * Hosts the game's scripts without the engine. The constructor makes one object per script type,
 * fills each script's public object fields with named blank placeholders, adds part, rubble, flag
 * and cloud children, runs Awake, OnEnable and Start, then one frame. Run turns each typed command
 * into reflection calls through Call: a button's method, a key held for one frame, frames stepped
 * for a wait, or pause and quit messages. Print then writes only what changed since it last
 * printed, and the quitting event sets HasQuit, which ends the input loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using OnePF;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the game's scene with blank placeholders for its art, runs the
/// scripts' lifecycle at 60 frames a second, and prints what the screen shows.
/// </summary>
public class Scene : IDisposable
{
    /// <summary>
    /// Each type gets one object, and this order is also the order of Awake, Start and Update;
    /// scripts that AddChildren attaches come after all of them.
    /// </summary>
    private static readonly Type[] scriptTypes = {
        typeof(GamePreferences), typeof(LanguageController), typeof(GameController), typeof(UIController),
        typeof(SelectBuildController), typeof(Building), typeof(BackgroundColor), typeof(Clouds), typeof(Music),
        typeof(MissionController), typeof(Questions), typeof(ProgressQuestionSystem), typeof(EgoController),
        typeof(AdsController), typeof(AdsVideoController), typeof(InAppController), typeof(OpenIABEventManager),
        typeof(PlayServicesController), typeof(FacebookController), typeof(TwitterController),
        typeof(FirebaseInviteController), typeof(Trnava), typeof(Banska_Bystrica), typeof(Bratislava),
        typeof(Trencin), typeof(Nitra), typeof(Presov), typeof(Kosice), typeof(Oravsky_Hrad)
    };

    // Arrays are as long as the scripts index them; other sprite arrays get four items, the rest one.
    private static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int> {
        { "Trnava.baseParts", 11 }, { "Trnava.upParts", 7 }, { "Banska_Bystrica.baseParts", 9 },
        { "Banska_Bystrica.upParts", 6 }, { "Trencin.baseParts", 11 }, { "Trencin.upParts", 5 },
        { "Nitra.baseParts", 10 }, { "Presov.baseParts", 10 }, { "Presov.upParts", 8 }, { "Kosice.baseParts", 13 },
        { "Oravsky_Hrad.baseParts", 14 }, { "Music.sounds", 15 }, { "UIController.crossGameSprites", 10 },
        { "UIController.rewardBonusTexts", 2 }, { "UIController.quizButtons", 8 }, { "UIController.quizButtonsImages", 8 },
        { "UIController.quizmenuBuildsText", 8 }, { "SelectBuildController.buildSprites", 8 },
        { "SelectBuildController.mapSprites", 8 }
    };

    public const int BUILDING_PARTS = 20;

    /// <summary>
    /// Scripts that get lifecycle messages: the listed types plus the MonoBehaviours that
    /// AddChildren attaches, but not components that Placeholder makes for fields.
    /// </summary>
    private readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    private readonly List<Text> texts = new List<Text>();
    private readonly List<Image> images = new List<Image>();
    private readonly List<GameObject> objects = new List<GameObject>();
    private readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    public bool HasQuit { get; private set; }

    public Scene(string prefsPath)
    {
        PlayerPrefs.Load(prefsPath);
        // A fresh platform at each start, so play begins signed out with no score.
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        Social.Active = null;
        Time.deltaTime = 1.0f / 60.0f;
        Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
        Application.quitting += Quit;

        foreach (Type type in scriptTypes)
        {
            MonoBehaviour script = (MonoBehaviour)new GameObject(type.Name).AddComponent(type);
            scripts.Add(script);
            // DeclaredOnly leaves the base fields gameObject, enabled and name alone; where
            // Placeholder gives null, as for numbers and strings, the field keeps its
            // initializer's value.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                field.SetValue(script, Placeholder(field.FieldType, type.Name + "." + field.Name) ?? field.GetValue(script));
        }

        Building building = Get<Building>();
        building.mainBase.AddComponent<SpriteRenderer>();
        building.top.AddComponent<SpriteRenderer>();
        AddChildren(building.gameObject, "part", BUILDING_PARTS, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator));
        // Rubble scripts join scripts here, after the field loop, so their public fields keep
        // their initial values.
        AddChildren(building.objectOfRubbles, "rubble", 5, typeof(Rubble), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator));
        AddChildren(building.objectOfFlags, "flag", 6, typeof(SpriteRenderer));
        AddChildren(building.objectEnvironment, "environment", 8);
        AddChildren(Get<Clouds>().gameObject, "cloud", 8, typeof(SpriteRenderer));
        Get<BackgroundColor>().gameObject.AddComponent<SpriteRenderer>();
        foreach (GameObject quizButton in Get<UIController>().quizButtons)
            quizButton.AddComponent<Button>();

        // Awake and OnEnable run together for each script; Start waits until every script has had
        // both, so it can use whatever any Awake set up.
        foreach (MonoBehaviour script in scripts)
        {
            Call(script, "Awake");
            Call(script, "OnEnable");
        }
        foreach (MonoBehaviour script in scripts)
            Call(script, "Start");
        Frame();
    }

    private T Get<T>()
    {
        return scripts.OfType<T>().First();
    }

    private int MovingIndex
    {
        // Reads Building's non-public buildingPartIndex by reflection: the index of the child that
        // MovingPart returns.
        get { return (int)typeof(Building).GetField("buildingPartIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Building.Instance); }
    }

    public Transform MovingPart
    {
        get { return Building.Instance.transform.GetChild(MovingIndex); }
    }

    public Transform PlacedPart
    {
        // Adding BUILDING_PARTS keeps the operand non-negative: at index 0, (0 + 20 - 1) % 20
        // gives 19, the last child, where 0 - 1 alone would give -1.
        get { return Building.Instance.transform.GetChild((MovingIndex + BUILDING_PARTS - 1) % BUILDING_PARTS); }
    }

    /// <summary>
    /// A blank placeholder named after its field and index, such as Trnava.baseParts[3].
    /// </summary>
    private object Placeholder(Type type, string name)
    {
        if (type.IsArray)
        {
            // Trnava.baseParts gets 11 items from arraySizes, an unlisted Sprite array 4, any
            // other array 1; the recursive call names each item, for example Trnava.baseParts[3].
            Array array = Array.CreateInstance(type.GetElementType(), arraySizes.TryGetValue(name, out int size) ? size : type == typeof(Sprite[]) ? 4 : 1);
            for (int i = 0; i < array.Length; i++)
                array.SetValue(Placeholder(type.GetElementType(), name + "[" + i + "]"), i);
            return array;
        }
        if (type == typeof(GameObject))
        {
            GameObject gameObject = new GameObject(name);
            // Fields ending in UI, the screen panels, are not tracked as shown or hidden; array
            // items end in ] and are tracked.
            if (!name.EndsWith("UI"))
                objects.Add(gameObject);
            return gameObject;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // Each component gets its own object named after the field, and is not added to
            // scripts.
            Component component = new GameObject(name).AddComponent(type);
            if (component is Text text)
                texts.Add(text);
            if (component is Image image)
                images.Add(image);
            return component;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        // Null for every other type, which the constructor takes as keeping the field's own value.
        return null;
    }

    private void AddChildren(GameObject parent, string name, int count, params Type[] components)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject child = new GameObject(parent.name + "." + name + "[" + i + "]");
            child.transform.SetParent(parent.transform);
            foreach (Type type in components)
            {
                Component component = child.AddComponent(type);
                // Only MonoBehaviours, such as Rubble, join scripts and get messages and Update;
                // renderers and bodies do not.
                if (component is MonoBehaviour script)
                    scripts.Add(script);
            }
        }
    }

    private static void Call(MonoBehaviour script, string method, params object[] args)
    {
        // A method the script lacks leaves info null and the call is skipped; overloads sharing
        // the name make GetMethod throw AmbiguousMatchException.
        MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        try
        {
            info?.Invoke(script, args.Length == 0 ? null : args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the script's own exception with its stack trace, so Program prints its
            // message and not the reflection wrapper's.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException);
        }
    }

    private void Broadcast(string method, params object[] args)
    {
        // Iterates a copy, so a script added during a call does not break the loop; that script
        // only misses this message.
        foreach (MonoBehaviour script in scripts.ToList())
            Call(script, method, args);
    }

    /// <summary>
    /// One frame: Update on every enabled script whose object is active.
    /// </summary>
    public void Frame()
    {
        foreach (MonoBehaviour script in scripts.ToList())
            if (script.enabled && script.gameObject.activeInHierarchy)
                Call(script, "Update");
    }

    public void Wait(float seconds)
    {
        // At 60 frames a second, wait 1.5 runs 90 frames; wait 0.008 rounds 0.48 to none, and a
        // negative time runs none.
        for (int frame = (int)Math.Round(seconds * 60.0f); frame > 0; frame--)
            Frame();
    }

    /// <summary>
    /// What a button wired to Script.Method does, with an int, bool or string argument.
    /// </summary>
    public void Click(string target, string argument = null)
    {
        // Target is a script type name, a dot and a public method name; without a dot, names[1]
        // throws IndexOutOfRangeException.
        string[] names = target.Split('.');
        MonoBehaviour script = scripts.First(s => s.GetType().Name == names[0]);
        MethodInfo method = script.GetType().GetMethod(names[1], BindingFlags.Public | BindingFlags.Instance);
        if (method == null)
            throw new ArgumentException("no method " + target);
        // Every parameter gets the same argument, converted with the invariant culture: "3" gives
        // an int 3 and "true" a bool; with no argument, a string gets null while an int or bool
        // throws.
        object[] args = method.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        Call(script, names[1], args);
    }

    public void Key(KeyCode key)
    {
        Input.keyDown = key;
        Frame();
        Input.keyDown = KeyCode.None;
    }

    /// <summary>
    /// The app goes to the background and comes back.
    /// </summary>
    public void Pause()
    {
        Broadcast("OnApplicationPause", true);
        Broadcast("OnApplicationPause", false);
    }

    private void Quit()
    {
        // Scripts get OnApplicationQuit before HasQuit ends the input loop; Dispose sends
        // OnDisable afterwards.
        Broadcast("OnApplicationQuit");
        HasQuit = true;
    }

    /// <summary>
    /// Runs one typed command: click, key, wait, pause or quit.
    /// </summary>
    public void Run(string line)
    {
        // Blank lines do nothing; a command missing its second word throws
        // IndexOutOfRangeException, which Program prints.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                // Printing before the frame separates what the click changed at once from what the
                // next frame changes.
                Print();
                Frame();
                break;
            case "key":
                Key(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "pause":
                Pause();
                Frame();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Print();
    }

    private void Show(string label, string value)
    {
        // A new label prints only if it is not empty, so a blank text or an image without a sprite
        // stays silent at first; a known label prints any change, even to empty.
        if (shown.TryGetValue(label, out string last) ? last != value : value != string.Empty)
            Console.WriteLine(label + ": " + value);
        shown[label] = value;
    }

    /// <summary>
    /// Prints what changed on the screen since the last print: the status, the texts, the pictures,
    /// the objects shown or hidden apart from the screen panels, the moving part and the sprite of
    /// the part placed last.
    /// </summary>
    public void Print()
    {
        STATUS status = (STATUS)GameController.Instance.GameStatus;
        Show("status", status.ToString());
        foreach (Text text in texts)
            Show(text.name, text.text.Replace("\r", string.Empty).Replace("\n", " "));
        foreach (Image image in images)
            Show(image.name, image.sprite == null ? string.Empty : image.sprite.name);
        foreach (GameObject gameObject in objects)
            Show(gameObject.name, gameObject.activeSelf ? "shown" : "hidden");
        // Part lines print only during play; a change that leaves the two-decimal text the same
        // prints nothing.
        if (status == STATUS.GAME)
        {
            Show("moving part", string.Format(CultureInfo.InvariantCulture, "x {0:0.00}, width {1:0.00}", MovingPart.localPosition.x, MovingPart.GetComponent<SpriteRenderer>().size.x));
            Show("placed part", PlacedPart.GetComponent<SpriteRenderer>().sprite.name);
        }
    }

    public void Dispose()
    {
        Application.quitting -= Quit;
        Broadcast("OnDisable");
    }
}
