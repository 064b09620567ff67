// The host's part: builds the scenes that Unity's editor would hold, with blank art, and feeds the frame
// loop from typed commands (click NAME, drag NAME DX DY, key Escape, wait SECONDS, quit), printing the
// scene and what is on screen after each. --android runs it as the Android player.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Host.Start stores Build and calls it for scene 0 at once. The --android flag sets
        // Application.platform, which Drag checks to add a touch to each mouse frame.
        Host.Start(Build, args.Contains("--android"));
        // One frame runs before the first print, so the Start methods of scene 0's scripts have
        // run by the time the screen is shown.
        Host.Step();
        Console.WriteLine(Shown());
        // Reads until input ends or a line trims to "quit". Every other line goes to Do, and its
        // reply is printed.
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) Console.WriteLine(Do(line));
        // Host.Quit sends OnApplicationQuit to the active, enabled scripts before the program
        // ends.
        Host.Quit();
    }

    static string Do(string line)
    {
        // Empty entries are dropped, so extra spaces between words don't change the word count. A
        // blank line gives no words, and FirstOrDefault's null becomes "", which falls through to
        // the unknown-command reply.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = word.FirstOrDefault() ?? "";
        // KeyCode.None is refused because Step resets keyDown to None, so it would press nothing.
        if (command == "key" && word.Length == 2 && Enum.TryParse(word[1], out KeyCode key) && key != KeyCode.None)
        {
            // The key is down for this one frame only, since Step clears keyDown at its end.
            Input.keyDown = key;
            Host.Step();
        }
        else if (command == "wait" && word.Length == 2 && float.TryParse(word[1], out float seconds))
            for (float t = 0; t < seconds; t += Host.FrameTime) Host.Step();
        else if ((command == "click" && word.Length == 2) || (command == "drag" && word.Length == 4))
        {
            // For a click, dx and dy stay 0, so a click is a drag of no distance: press and
            // release at the same point.
            float dx = 0, dy = 0;
            // A drag needs both numbers to parse. Otherwise it returns before any frame is
            // stepped.
            if (command == "drag" && !(float.TryParse(word[2], out dx) && float.TryParse(word[3], out dy))) return "not a number: " + line;
            // Find sees only active objects, so a child of a hidden dialog is reported as not on
            // screen, just like an object outside every camera's view.
            var place = OnScreen(GameObject.Find(word[1]));
            if (place == null) return word[1] + " is not on screen";
            Drag(place.Value, dx, dy);
        }
        else return "unknown command: " + line + " (click NAME, drag NAME DX DY, key Escape, wait SECONDS, quit)";
        // Each handled command ends by printing the scene. Errors return early without stepping or
        // printing it.
        return Shown();
    }

    /// <summary>Where an active object shows on the screen of the first camera that sees it.</summary>
    static Vector3? OnScreen(GameObject target) => target == null ? null : Host.objects
        .Where(o => o.activeInHierarchy && o.GetComponent<Camera>() != null)
        .Select(o => (Vector3?)o.GetComponent<Camera>().WorldToScreenPoint(target.transform.position))
        .FirstOrDefault(p => p.Value.x >= 0 && p.Value.x <= Screen.width && p.Value.y >= 0 && p.Value.y <= Screen.height);

    /// <summary>Presses at the place, moves by (dx, dy) pixels in steps of at most 8, and lets go: the mouse,
    /// and on Android one touch as well.</summary>
    static void Drag(Vector3 start, float dx, float dy)
    {
        // The number of move frames is ceil(max(|dx|, |dy|) / 8). For example, drag X 20 -5 gives
        // ceil(20 / 8) = 3, while a click gives 0.
        int steps = (int)Math.Ceiling(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 8);
        // The loop runs steps + 2 frames: i = 0 presses, 1 to steps move, and steps + 1 releases.
        // A click is therefore two frames, press and release.
        for (int i = 0; i <= steps + 1; i++)
        {
            // With 3 steps, part goes 0, 1/3, 2/3, 1, 1, so the release happens at the end point.
            // Max(steps, 1) avoids dividing by zero on a click, where part stays 0.
            float part = Math.Min(i, steps) / (float)Math.Max(steps, 1);
            var phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
            Input.mousePosition = new Vector3(start.x + dx * part, start.y + dy * part, 0);
            // mouseDown is true only on the press frame, and mouseHeld stays true until the
            // release frame.
            Input.mouseDown = phase == TouchPhase.Began;
            Input.mouseHeld = phase != TouchPhase.Ended;
            // Step empties Input.touches after each frame, so each frame gets one fresh touch in
            // the same phase as the mouse.
            if (Application.platform == RuntimePlatform.Android)
                Input.touches = new[] { new Touch { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y), phase = phase } };
            Host.Step();
        }
    }

    /// <summary>The scene, then each active text and sprite that a camera sees: NAME "text", NAME, or NAME=sprite
    /// where the sprite is another.</summary>
    static string Shown() => "scene " + Application.loadedLevel + ":" + string.Concat(Host.objects.Where(o => o.activeInHierarchy && OnScreen(o) != null).Select(o =>
        o.GetComponent<TextMesh>() is TextMesh text ? "  " + o.name + " \"" + text.text + "\""
        : o.GetComponent<SpriteRenderer>() is SpriteRenderer art ? "  " + o.name + (art.sprite == null || art.sprite.name == o.name ? "" : "=" + art.sprite.name)
        : ""));

    /// <summary>
    /// Host calls this on each load, after it has cleared the objects. Index 0 is the menu, 1 is
    /// the level selection, and any other index is a level.
    /// </summary>
    static void Build(int scene)
    {
        if (scene == 0) MainMenu();
        else if (scene == 1) LevelSelection();
        else Level(scene);
    }

    static void MainMenu()
    {
        // CameraObject tags only an object named "MainCamera" with that tag, and Camera.main
        // searches for that tag.
        var camera = CameraObject("MainCamera", 0, 0);
        var menu = camera.AddComponent<MainMenuScene>();
        menu.Click = new AudioClip { name = "Click" };
        // With no width, the background gets no collider, so a raycast from a click passes it by.
        menu.backGroundImage = Make("Background", 0, 0);
        menu.PlayButton = Make("Play", 0, 2, 3);
        menu.MoreApps = Make("MoreApps", -4, -3, 3);
        menu.FeedBack = Make("FeedBack", 4, -3, 3);
        menu.rateUsDialoge = Make("RateUs", 0, 0);
        // The positions here are world positions. Because Yes and No are children of the dialog,
        // hiding the dialog also hides them through activeInHierarchy.
        menu.yes = Make("Yes", -1.5f, -0.5f, 2, menu.rateUsDialoge);
        menu.NoButton = Make("No", 1.5f, -0.5f, 2, menu.rateUsDialoge);
        // The dialog is built active and then switched off, so it and its buttons start hidden.
        menu.rateUsDialoge.SetActive(false);
    }

    static void LevelSelection()
    {
        var camera = CameraObject("MainCamera", 0, 1);
        var scroller = camera.AddComponent<CameraScoller>();
        scroller.MaxoffsetX = 4;
        var selection = camera.AddComponent<LevelSelectionSceneScript>();
        selection.sound_touch = new AudioClip { name = "Touch" };
        selection.LevelPictures = new GameObject[10];
        selection.Locks = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Pictures stand at x = -7 + 2i, from -7 to 11. With Screen 800×480 and
            // orthographicSize 5, one pixel is 10 / 480 world units, so the view reaches 400 × 10
            // / 480 ≈ 8.33 units either side of the camera. This means Level9 (x 9) and Level10 (x
            // 11) are off screen until the camera moves.
            selection.LevelPictures[i] = Make("Level" + (i + 1), -7 + 2 * i, 1, 1.5f);
            // Locks sit on the pictures but have no collider, so a raycast hits the picture
            // beneath.
            selection.Locks[i] = Make("Lock" + (i + 1), -7 + 2 * i, 1);
            selection.Locks[i].SetActive(false);
        }
        selection.Pointer = Make("Pointer", 0, 1);
        selection.Pointer.SetActive(false);
        // Back, Select and Loading are children of the camera. They keep their offset from it, for
        // example Back at local (-7, 4, 10), and so move with it.
        selection.Backbutton = Make("Back", -7, 5, 2, camera);
        selection.Select = Make("Select", 7, -3, 2, camera);
        selection.loading = Make("Loading", 0, 1, 0, camera);
        selection.loading.SetActive(false);
    }

    /// <summary>Scene 2 is level 1. Three rings lie ahead of the plane past a wall; in level 2 a tower
    /// stands before the last ring.</summary>
    static void Level(int scene)
    {
        // The HUD camera at x 100 sees x from about 91.7 to 108.3. This covers the HUD items at x
        // 93 to 107 and none of the flight scene near x 0.
        var hud = CameraObject("HudCamera", 100, 0);
        // The flight camera is tagged "Untagged", because only the name MainCamera gets that tag.
        var flight = CameraObject("FlightCamera", 0, 1);
        flight.AddComponent<AudioSource>();
        var game = flight.AddComponent<GameController>();
        game.Hcamera = hud.GetComponent<Camera>();
        game.TouchSound = new AudioClip { name = "Touch" };
        game.Win = new AudioClip { name = "Win" };
        game.Fail = new AudioClip { name = "Fail" };
        game.ThiefEscaped = new Sprite { name = "ThiefEscaped" };
        game.civilianKilled = new Sprite { name = "CivilianKilled" };
        CameraObject("MapCamera", 0, 60);
        new GameObject("Siren").AddComponent<AudioSource>();
        Make("Names", -10, 3);
        Make("TimerDisplay", 95, 4.5f).AddComponent<TextMesh>();
        game.ringsText = Make("Rings", 100, 4.5f).AddComponent<TextMesh>();
        game.Pausebutton = Make("Pause", 107, 4, 1);
        game.CameraButton = Make("CameraButton", 107, 2.5f, 1);
        game.InsideCamera = Make("InsideCamera", 0, 0);
        game.InsideCamera.AddComponent<Camera>();
        // While InsideCamera is inactive, OnScreen skips its Camera, so it does not take part in
        // what is shown.
        game.InsideCamera.SetActive(false);
        var throttle = hud.AddComponent<Throttle>();
        throttle.controllerCamera = hud.GetComponent<Camera>();
        throttle.throttle = Make("Lever", 93, -1, 1);

        game.PauseDialoge = Make("PauseDialog", 100, 0);
        game.ResumeButton = Make("Resume", 100, 1, 2, game.PauseDialoge);
        game.RestartGameDailog = Make("PauseRestart", 100, 0, 2, game.PauseDialoge);
        game.Mainmenudialog = Make("PauseMainMenu", 100, -1, 2, game.PauseDialoge);
        game.PauseDialoge.SetActive(false);
        game.Gamedialoge = Make("GameDialog", 100, 0);
        // Renaming the blank sprite that Make gave makes Shown list the dialog as
        // GameDialog=LevelComplete.
        game.Gamedialoge.GetComponent<SpriteRenderer>().sprite.name = "LevelComplete";
        game.MainMenu = Make("MainMenu", 97, -2, 2, game.Gamedialoge);
        game.Restart = Make("Restart", 100, -2, 2, game.Gamedialoge);
        game.Nextbutton = Make("Next", 103, -2, 2, game.Gamedialoge);
        game.TimeScore = Make("TimeScore", 100, 1, 0, game.Gamedialoge).AddComponent<TextMesh>();
        game.MoneyScore = Make("MoneyScore", 100, 0, 0, game.Gamedialoge).AddComponent<TextMesh>();
        game.Gamedialoge.SetActive(false);

        var plane = Make("Plane", 0, 0, 1);
        plane.tag = "Body";
        plane.AddComponent<AudioSource>();
        plane.AddComponent<FlightSystem>();
        var explosion = Make("Explosion", 0, 0);
        // Taken out of the scene list, the explosion is never drawn, updated or hit. It stays
        // reachable only through Detection.Destroyed.
        Host.objects.Remove(explosion);
        plane.AddComponent<Detection>().Destroyed = explosion;
        // The wall's box is 6×1×1 at z 5 and the plane's is 1×1×1, so they overlap once the
        // plane's z passes 4 with x within 3.5 and y within 1 of the wall.
        Make("Wall", 0, 0, 6, null, 5).tag = "Walls";
        game.TotalRings = 3;
        for (int i = 1; i <= game.TotalRings; i++)
        {
            // The rings sit at z 10, 20 and 30. As triggers, each ring reports only the frame on
            // which the plane enters it.
            var ring = Make("Ring" + i, 0, 0, 4, null, 10 * i);
            ring.tag = "Points";
            ring.GetComponent<BoxCollider>().isTrigger = true;
            ring.AddComponent<Animation>();
        }
        // In scene 3 the tower at z 25 stands between ring 2 and ring 3.
        if (scene == 3) Make("Tower", 0, 0, 3, null, 25);
    }

    static GameObject CameraObject(string name, float x, float y)
    {
        // The tag lets Camera.main find only the menu and selection cameras.
        var camera = new GameObject(name) { tag = name == "MainCamera" ? name : "Untagged" };
        camera.transform.position = new Vector3(x, y, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera;
    }

    /// <summary>An object with a blank sprite of its name at (x, y, z), under the parent if one is given,
    /// with a box collider of that width, height 1 and depth 1 when width is above 0.</summary>
    static GameObject Make(string name, float x, float y, float width = 0, GameObject parent = null, float z = 0)
    {
        var made = new GameObject(name);
        // The parent is set before the position, so the given world position is stored as an
        // offset from the parent. In the other order, the world coordinates would become the
        // offset.
        if (parent != null) made.transform.parent = parent.transform;
        made.transform.position = new Vector3(x, y, z);
        // The sprite takes the object's name, so Shown prints a bare NAME unless the sprite is
        // later renamed.
        made.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        if (width > 0) made.AddComponent<BoxCollider>().size = new Vector3(width, 1, 1);
        return made;
    }
}
