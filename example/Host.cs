// The text host: does the engine's part for the game scripts. It builds scene 0 (title) and
// scene 1 (game) as the Unity scenes hold them, wires fields and buttons as the Inspector does,
// reads commands from standard input and prints what a player would see.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    // Frame length: a power of two, so the countdown's seconds stay whole.
    const float frame = 1f / 32;
    /// <summary>
    /// One letter per head kind, indexed by the prefab's place in ShapesManager.heads, so this
    /// order must follow the heads array built in Game and the legend that Screen prints.
    /// </summary>
    static readonly string letters = "MTIPF";

    /// <summary>
    /// Prints the first screen, then runs each line read until input ends, printing the screen
    /// after each one.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Piped commands are not echoed by a terminal, so each is printed behind "> " to keep
            // the output readable as a transcript.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Console.Write(Run(line));
        }
    }

    public static void Start()
    {
        // The builders must be in place before LoadLevel, which indexes this array; index 0 builds
        // the title and 1 the game.
        Application.levels = new Action[] { Title, Game };
        Application.LoadLevel(0);
    }

    /// <summary>Runs one command and returns the screen after it.</summary>
    public static string Run(string command)
    {
        // Repeated spaces give no empty words, and a blank line leaves verb null, which falls
        // through to the help text.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault();
        // Find returns the first active object of that name in creation order; a name without a
        // Button, or a tap on an empty cell, also gets the help text. A wait runs whole frames
        // while time remains: wait 10 runs 320 frames of 1/32 second, and wait 0.01 still runs
        // one.
        if (verb == "click" && words.Length == 2 && GameObject.Find(words[1])?.GetComponent<Button>() is Button button)
            button.onClick.Invoke();
        else if (verb == "tap" && words.Length == 3 && HeadAt(int.Parse(words[1]), int.Parse(words[2])) is Button head)
            head.onClick.Invoke();
        else if (verb == "wait" && words.Length == 2)
            for (float time = float.Parse(words[1]); time > 0; time -= frame) Application.RunFrame(frame);
        else
            return "commands: click NAME, tap X Y, wait SECONDS (or nothing there)\n";
        return Screen();
    }

    /// <summary>The board head at column x, row y, found by its position as a touch would be.</summary>
    static Button HeadAt(int x, int y) =>
        Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name.EndsWith("(Clone)")
            && b.transform.localPosition.x == x && b.transform.localPosition.y == y);

    /// <summary>The board's rows, top first, one letter a head kind; null while it is not shown.</summary>
    public static string[] Board()
    {
        // Only a manager whose canvas is enabled counts, so the board stays hidden while the play
        // canvas is off.
        ShapesManager shapes = Object.FindObjectsOfType<ShapesManager>().FirstOrDefault(Shown);
        if (shapes == null) return null;
        // rows[0] is the top row, and a cell with no head stays a dot.
        var rows = Enumerable.Range(0, 8).Select(_ => new StringBuilder("........")).ToArray();
        for (int i = 0; i < shapes.transform.childCount; i++)
        {
            Transform head = shapes.transform.GetChild(i);
            // Clones are named after their prefab plus "(Clone)", so a head's kind is its prefab's
            // index in heads.
            int kind = Array.FindIndex(shapes.heads, prefab => prefab.name + "(Clone)" == head.gameObject.name);
            // The row index is flipped because y grows upward: a head at x 2, y 0 lands in
            // rows[7][2], the bottom line.
            rows[7 - (int)head.localPosition.y][(int)head.localPosition.x] = letters[kind];
        }
        return rows.Select(row => row.ToString()).ToArray();
    }

    public static string Screen()
    {
        var screen = new StringBuilder();
        // Texts come in the order their objects were made, skipping hidden and empty ones; that
        // order fixes the line order the tests check.
        foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => Shown(t) && t.text != ""))
            screen.AppendLine(text.gameObject.name + ": " + text.text.Trim());
        string[] board = Board();
        if (board != null)
        {
            // Each row is prefixed with its y, so the top line reads 7 and a tap uses the same
            // numbers that are printed.
            for (int y = 7; y >= 0; y--) screen.AppendLine(y + " " + board[7 - y]);
            screen.AppendLine("  01234567  M monster, T turtle, I minion, P pony, F fish");
        }
        // Board heads end in "(Clone)" and are left out, since they are pressed with tap rather
        // than click.
        var buttons = Object.FindObjectsOfType<Button>().Where(b => Shown(b) && !b.gameObject.name.EndsWith("(Clone)"));
        if (buttons.Any()) screen.AppendLine("buttons: " + string.Join(" ", buttons.Select(b => b.gameObject.name)));
        if (Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying)) screen.AppendLine("music: playing");
        return screen.ToString();
    }

    /// <summary>Active and on no disabled Canvas.</summary>
    static bool Shown(Component component)
    {
        // Walks from the component up to the root; a disabled Canvas on any of these objects hides
        // it.
        for (Transform t = component.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return false;
        return true;
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var made = new GameObject(name);
        // With no parent this passes null, which leaves the new object at the root.
        made.transform.SetParent(parent?.transform);
        return made;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Click(GameObject on, Action onClick)
    {
        Button button = on.AddComponent<Button>();
        // A null action adds no listener, for buttons handed to a script field such as Menu.play.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>Scene 0: the title.</summary>
    public static void Title()
    {
        Menu menu = Make("Menu").AddComponent<Menu>();
        menu.play = Click(Make("Play"), null);
        menu.loading = Make("loading");
        menu.loading.SetActive(false);
    }

    /// <summary>Scene 1: the level select, the play canvas and the sound.</summary>
    public static void Game()
    {
        string[] kinds = { "monster", "turtle", "minion", "pony", "fish" };
        string[] headNames = { "head_blue", "head_green", "head_orange", "head_pink", "head_purple" };
        GameObject prefabs = Make("prefabs");
        // Inactive, so the prefabs beneath it are neither found nor drawn; their clones copy only
        // each prefab's own active flag and are then moved under the ShapesManager.
        prefabs.SetActive(false);

        GameObject setterObject = Make("LevelSetter");
        LevelSetter setter = setterObject.AddComponent<LevelSetter>();
        // Each level button is bound by name to startLevel1 through startLevel25 on the setter;
        // CreateDelegate throws while the scene is built if one is missing or takes arguments.
        for (int n = 1; n <= 25; n++)
            Click(Make("Level" + n, setterObject), (Action)Delegate.CreateDelegate(typeof(Action), setter, "startLevel" + n));
        setter.window = Make("window");
        GameObject targets = Make("PanelTargetHeads", setter.window);
        // Previews follow the kinds order and each holds a Label named for its kind, so the level
        // select lists targets as monster, turtle, minion, pony, fish.
        setter.heads = kinds.Select(kind => Make("preview_" + kind, targets)).ToArray();
        for (int i = 0; i < 5; i++)
        {
            Label(kinds[i], setter.heads[i]);
            setter.heads[i].SetActive(false);
        }
        setter.scoreLabel = Make("scoreLabel", setter.window);
        setter.score = Label("score", setter.window).gameObject;
        setter.score.SetActive(false);
        Click(Make("Play", setter.window), setter.Play);
        setter.closeButton = Click(Make("closeButton", setter.window), null);
        setter.window.SetActive(false);

        setter.gamePlay = Make("PlayCanvas");
        // The Canvas shares its object with the TransitManager, and this Canvas is what Shown
        // reads to hide the whole play screen.
        setter.gamePlay.AddComponent<TransitManager>().playCanvas = setter.gamePlay.AddComponent<Canvas>();
        GameObject panel = Make("Panel", setter.gamePlay);
        // Panel objects carry the prefab names, each with a Label named for its kind, in the same
        // order as the prefabs.
        for (int i = 0; i < 5; i++) Label(kinds[i], Make(headNames[i], panel));
        Label("RequiedScore", panel);
        setter.mo = Make("moves", setter.gamePlay);
        Label("caption", setter.mo, "moves");
        Label("count", setter.mo);
        // The Timer is added disabled, so RunFrame skips its Update until it is enabled.
        Timer timer = setter.mo.AddComponent<Timer>();
        timer.enabled = false;
        // Child order matters: Timer hides child 1 (stars) and child 4 (scoreCaption) and writes
        // to child 3 (title).
        timer.winWindow = Make("Win", setter.gamePlay);
        Make("background", timer.winWindow);
        Make("stars", timer.winWindow);
        Make("sadFace", timer.winWindow);
        Label("title", timer.winWindow, "Level complete");
        Label("scoreCaption", timer.winWindow, "your score");
        Click(Make("Menu", timer.winWindow), setter.ActionOnClickCloseButton);
        Label("score", timer.winWindow);
        setter.shapeManager = Make("ShapesManager", setter.gamePlay);
        // The prefabs are made in headNames order under the inactive prefabs object, matching
        // letters and the panel.
        setter.shapeManager.AddComponent<ShapesManager>().heads = headNames.Select(name => Make(name, prefabs)).ToArray();

        GameObject sound = Make("SoundManager");
        // Screen reports music while this AudioSource is playing.
        sound.AddComponent<SoundManager>().gamePlay = sound.AddComponent<AudioSource>();
    }
}
