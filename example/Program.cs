// The host's part, what the engine and the scene files would do: it builds the menu and level
// scenes in code, runs frames, turns typed lines into taps and key presses and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each scene name maps to code that SceneManager runs at the end of the frame in which that
    /// scene was asked for; level1 and level2 share one builder, so both get the same layout.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("menu", BuildMenu);
        SceneManager.Register("level1", BuildLevel);
        SceneManager.Register("level2", BuildLevel);
    }

    /// <summary>
    /// An object made with prefab set stays out of the scene list, so Find and tag searches skip it
    /// until something clones it; any other object joins the scene at once.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, bool prefab = false)
    {
        var o = new GameObject(name, prefab) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static void BuildMenu()
    {
        // These fields are filled before any frame runs; the engine sends Start to a behaviour
        // only on the first frame after it was added.
        var menu = Make("Menu").AddComponent<Menu>();
        menu.levelSum = 3;
        menu.music = Make("Music toggle").AddComponent<Toggle>();
        menu.sound = Make("Sound toggle").AddComponent<Toggle>();
        menu.starSumText = Make("Stars").AddComponent<Text>();
        // The two tracks and the banner are prefabs, outside the scene, so any object a search
        // finds by the Music or Banner tag is a copy made from one of them.
        menu.musicSources = new[] { "Track 1", "Track 2" }
            .Select(name => Make(name, "Music", prefab: true).AddComponent<AudioSource>()).ToArray();
        menu.banner = Make("Banner", "Banner", prefab: true);
        menu.banner.AddComponent<Banner>();
        for (int n = 1; n <= 2; n++)
        {
            var button = Make("Level" + n);
            button.AddComponent<Button>();
            // Level1 needs 0 stars and Level2 needs 1, so with no saved record only Level1 is
            // open.
            button.AddComponent<Lock>().starsNeed = n - 1;
            // The Locked and Unlocked children hang under their button so that Screen and the
            // tests can reach them by a path such as "Level2/Locked".
            Make("Locked").transform.parent = button.transform;
            Make("Unlocked").transform.parent = button.transform;
        }
        var background = Make("Background").AddComponent<Background>();
        background.bgSpeed = 2;
        // Tile 2 starts 19.3 above tile 1; with bgSpeed 2 and the host's frame time of .05, the
        // tests see it drop 0.1 in one frame, from 19.3 to 19.2.
        background.background = new[] { Make("Tile 1"), Make("Tile 2", y: 19.3f) };
    }

    static GameObject Round(string name, string tag, float x, float y, float radius)
    {
        var o = Make(name, tag, x, y);
        o.AddComponent<CircleCollider2D>().radius = radius;
        return o;
    }

    static GameObject Piece(string name, string tag, float x, float y, float radius)
    {
        var o = Round(name, tag, x, y, radius);
        o.AddComponent<Rigidbody2D>();
        return o;
    }

    /// <summary>
    /// Red starts on the RedPoint at (0,0) of a row at x 0, 2, 4 and 6, blue on the BluePoint at
    /// (8,0) of a row at 8, 10 and 12, and purple at (0,-4); the live wall sits at (4,0), between
    /// red and blue, on the middle one of three Points at y -2, 0 and 2.
    /// </summary>
    static void BuildLevel()
    {
        foreach (int y in new[] { -2, 0, 2 })
            Round("Point", "Point", 4, y, .4f).AddComponent<Mover>();
        var wall = Piece("Live wall", "LiveWall", 4, 0, 1.5f).AddComponent<LiveWall>();
        wall.speed = 7;
        foreach (int x in new[] { 0, 2, 4, 6 })
            Round("RedPoint", "RedPoint", x, 0, .4f).AddComponent<MoverRed>();
        var red = Piece("Red", "Player", 0, 0, .6f);
        red.AddComponent<PlayerMovement>();
        foreach (int x in new[] { 8, 10, 12 })
            Round("BluePoint", "BluePoint", x, 0, .4f).AddComponent<MoverBlue>();
        var blue = Piece("Blue", "Player2", 8, 0, .6f);
        blue.AddComponent<PlayerMovement1>();
        foreach (int x in new[] { 0, 2 })
            Round("PurplePoint", "PurplePoint", x, -4, .4f).AddComponent<MoverPurple>();
        Piece("Purple", "PlayerPurple", 0, -4, .6f).AddComponent<PlayerMovementPurple>();
        // The link starts at (4,0), midway between the red and blue rigidbodies handed to Between;
        // the tests see its length follow their distance, 8 at the start.
        var link = Make("Link", "Link", 4, 0);
        link.AddComponent<BoxCollider2D>().size = new Vector2(1, .1f);
        var between = link.AddComponent<Between>();
        between.players = new[] { red.GetComponent<Rigidbody2D>(), blue.GetComponent<Rigidbody2D>() };
        between.obs = new Collider2D[3];
        Make("GameController").AddComponent<GameController>();
        var camera = Make("Camera");
        // Z stays at -10 because CameraMover copies only x and y from the red piece.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<CameraMover>();
        Make("Background", "Background").transform.localScale = new Vector3(20, 34, 1);
        var mouse = Make("Mouse").AddComponent<MouseScript>();
        mouse.minSpeed = 1;
        mouse.maxSpeed = 3;
        Make("Follower").AddComponent<MovingTowardPlayer>().player = red;
    }
}

public static class Host
{
    const string Commands = "commands: up, down, left, right (in a level); level N, music, sound, delete, gp, share, exit (in the menu)";
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow,
    };

    /// <summary>
    /// One Run before the first print lets every Start and the first Updates happen, so the menu
    /// shows its filled state. The loop ends at end of input or once Application.Quit has set quit,
    /// and no screen is printed after a quit.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Time.deltaTime = .05f;
        SceneManager.LoadScene("menu");
        Run();
        Console.WriteLine(Screen());
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Do(line.Trim());
            Run();
            if (!Application.quit) Console.WriteLine(Screen());
        }
    }

    /// <summary>Enough frames for a line to play out.</summary>
    public static void Run(int frames = 20)
    {
        // Engine.Frame clears the pressed keys after each frame, so a key from Do acts only in the
        // first of these frames; the rest let slides, follows and scene loads finish.
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>One user action: a key press for the next frame, or a tap on the menu.</summary>
    public static void Do(string line)
    {
        // Arrow words are tested first, so they work in any scene. "level N" counts only if an
        // active object named LevelN exists and has a Button, so "level 3" or "level x" falls
        // through to the command list, and int.Parse only ever sees the digit of an existing
        // button.
        var menu = GameObject.Find("Menu")?.GetComponent<Menu>();
        var button = line.StartsWith("level ") ? GameObject.Find("Level" + line.Substring(6))?.GetComponent<Button>() : null;
        if (keys.TryGetValue(line, out var key)) Input.pressed.Add(key);
        else if (button != null && !button.interactable) Console.WriteLine(line + " is locked");
        else if (button != null) Menu.LoadLevel(int.Parse(line.Substring(6)));
        else if (menu == null) Console.WriteLine(Commands);
        else if (line == "music" || line == "sound")
        {
            // The toggle is flipped before its handler is called, so the handler sees the new
            // value; two "music" lines in a row turn music off and back on.
            var toggle = line == "music" ? menu.music : menu.sound;
            toggle.isOn = !toggle.isOn;
            if (line == "music") menu.OnClickMusic();
            else menu.OnClickSound();
        }
        else if (line == "delete") menu.OnClickDelete();
        else if (line == "gp") menu.OnClickGP();
        else if (line == "share") menu.OnClickShare();
        else if (line == "exit") menu.OnClickExit();
        else Console.WriteLine(Commands);
    }

    public static string Screen()
    {
        string screen = "scene " + SceneManager.current;
        var menu = GameObject.Find("Menu")?.GetComponent<Menu>();
        // A Menu object marks the menu scene; in any other scene the piece positions are printed
        // instead, with a blank after a name that is not found.
        if (menu != null)
        {
            screen += "\n  stars " + menu.starSumText.text;
            foreach (string button in new[] { "Level1", "Level2" })
                screen += $"\n  {button} {(GameObject.Find(button + "/Locked") != null ? "Locked" : "Unlocked")}";
            screen += $"\n  music {(menu.music.isOn ? "on" : "off")}, sound {(menu.sound.isOn ? "on" : "off")}, playing: "
                + (GameObject.FindGameObjectWithTag("Music")?.name ?? "nothing");
            screen += $"\n  banner objects {GameObject.FindGameObjectsWithTag("Banner").Length}, shown at {BannerView.shown?.position}";
            screen += $"\n  background tiles at y {Y("Tile 1")}, {Y("Tile 2")}";
            return screen;
        }
        foreach (string name in new[] { "Red", "Blue", "Purple", "Live wall", "Mouse", "Camera", "Follower" })
            screen += $"\n  {name} {GameObject.Find(name)?.transform.position}";
        var link = GameObject.Find("Link")?.transform;
        if (link != null)
            screen += $"\n  Link middle {link.position}, length {link.localScale.x:0.##}, angle {2 * Math.Atan2(link.rotation.z, link.rotation.w) * 180 / Math.PI:0.#;-0.#;0}";
        return screen;
    }

    /// <summary>
    /// Called only on the menu, where both tiles exist; elsewhere Find gives null and this throws.
    /// </summary>
    static string Y(string tile) => $"{GameObject.Find(tile).transform.position.y:0.##}";
}
