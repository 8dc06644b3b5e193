// Plays the host's part in place of Unity's player: builds each scene's objects in code, wired as the
// Inspector would wire them, runs frames of 1/50 s and takes typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from a console. Start sets the build list and loads Menu, with Build registered
/// as the scene-loaded callback, so every load rebuilds that scene's objects. Main then reads
/// lines: Do applies each one as input and advances frames of FrameSeconds, and Screen prints the
/// active scene with its shown objects. Build and Level create objects with Make, add components
/// and fill their fields directly, or through Set by reflection. Buttons records each button with
/// the behaviour whose same-named method Click invokes; Build clears this shared map, so it holds
/// only the current scene's buttons.
/// </summary>
public static class Example {
    /// <summary>
    /// Each frame is 0.02 s, so "wait 1" runs 50 frames.
    /// </summary>
    public const float FrameSeconds = 1f / 50;
    const string Usage = "usage: hold AXIS VALUE | press BUTTON | click NAME | wait SECONDS";
    /// <summary>
    /// Maps each button object to the behaviour whose public method of the same name handles its
    /// click.
    /// </summary>
    static readonly Dictionary<GameObject, MonoBehaviour> buttons = new Dictionary<GameObject, MonoBehaviour>();

    public static void Main() {
        // The file name is relative, so saved records and unlocks stay in the working directory
        // from one run to the next.
        Start("PlayerPrefs.txt");
        Console.WriteLine(Usage + "\n" + Screen());
        string line;
        // Stops when Application.Quit has set Host.quit or input ends; a line Do rejects prints
        // the usage instead of the screen.
        while (!Host.quit && (line = Console.ReadLine()) != null) {
            Console.WriteLine(Do(line) ? Screen() : Usage);
        }
    }

    /// <summary>Sets the build list, reads the saved prefs and loads Menu.</summary>
    public static void Start(string prefsFile) {
        // The order fixes build indexes: Menu 0, MenuDifficult 1, MenuTuto 2, MenuD1 to MenuD5 3
        // to 7, Tuto1 to Tuto5 8 to 12 and Projet1 to Projet10 13 to 22; LoadScene refuses any
        // other name.
        var scenes = new List<string> { "Menu", "MenuDifficult", "MenuTuto" };
        for (int i = 1; i <= 5; i++) scenes.Add("MenuD" + i);
        for (int i = 1; i <= 5; i++) scenes.Add("Tuto" + i);
        for (int i = 1; i <= 10; i++) scenes.Add("Projet" + i);
        Host.Begin(prefsFile, scenes.ToArray());
        // Set before the first LoadScene, or Menu would load with no objects built.
        Host.sceneLoaded = Build;
        SceneManager.LoadScene("Menu");
    }

    /// <summary>Runs one typed line and then its frames; false for a line it does not know.</summary>
    public static bool Do(string line) {
        // Empty entries are dropped, so repeated spaces do not shift the words.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // seconds starts at one frame, so hold, press and click each run a single frame; only wait
        // overwrites it.
        float seconds = FrameSeconds, value = 0;
        // The invariant culture reads "0.5" with a point whatever the machine's settings; a held
        // axis keeps its value until another hold changes it.
        if (word.Length == 3 && word[0] == "hold" && float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) Host.Hold(word[1], value);
        else if (word.Length == 2 && word[0] == "press") Host.Press(word[1]);
        else if (word.Length == 2 && word[0] == "click") Click(word[1]);
        else if (!(word.Length == 2 && word[0] == "wait" && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))) return false;
        // The frame count is seconds / 0.02 rounded, e.g. wait 0.96 gives 48 frames; the loop ends
        // early once quit is set.
        for (int i = 0; i < Math.Round(seconds / FrameSeconds) && !Host.quit; i++) Host.Frame(FrameSeconds);
        return true;
    }

    /// <summary>Calls the handler of the shown button of that name; a hidden button does nothing.</summary>
    static void Click(string name) {
        // Buttons under an inactive parent, such as the hidden end or pause menu, are not active
        // in the hierarchy, so clicking them does nothing.
        GameObject button = buttons.Keys.FirstOrDefault(b => b.activeInHierarchy && b.name == name);
        // Invokes a public parameterless method named exactly like the button, e.g. Continuer on
        // the scene's LoadGame.
        if (button != null) buttons[button].GetType().GetMethod(name).Invoke(buttons[button], null);
    }

    /// <summary>The scene's name, then each shown object with its text, or its position.</summary>
    public static string Screen() => SceneManager.GetActiveScene().name + string.Concat(Host.Shown.Select(g => "\n  " + (buttons.ContainsKey(g) ? "[" + g.name + "]"
        : g.name + (Label(g) is string text ? ": " + text : string.Format(CultureInfo.InvariantCulture, " ({0:f2}, {1:f2})", g.transform.position.x, g.transform.position.y)))));

    /// <summary>
    /// A UI Text wins over a TextMesh; with neither, this is null and Screen prints the position
    /// instead.
    /// </summary>
    static string Label(GameObject g) => g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text;

    /// <summary>
    /// Objects given no position sit at (0, 20), away from the level's actors near y 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 20, GameObject parent = null) {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        // Only links the parent; deactivating the parent then hides the child through
        // activeInHierarchy.
        g.transform.parent = parent?.transform;
        return g;
    }

    /// <summary>Sets a field as Unity's serializer does, private [SerializeField] ones included.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static GameObject[] Buttons(MonoBehaviour handler, GameObject parent, params string[] names) =>
        names.Select(n => { GameObject b = Make(n, 0, 20, parent); buttons[b] = handler; return b; }).ToArray();

    /// <summary>A record menu: a text for each level and its button as mybutton1, mybutton2...</summary>
    static void Records(MonoBehaviour records, GameObject[] levels) {
        // Fields are numbered from 1: level i fills Text(i+1) with a new Record text and
        // mybutton(i+1) with its button, e.g. ten levels fill Text1 to Text10.
        for (int i = 0; i < levels.Length; i++) {
            Set(records, "Text" + (i + 1), Make("Record" + (i + 1)).AddComponent<Text>());
            Set(records, "mybutton" + (i + 1), levels[i]);
        }
    }

    static void Build(Scene scene) {
        // Cleared first, so buttons of the scene just unloaded can no longer be clicked.
        buttons.Clear();
        string n = scene.name;
        // Every load makes a new GameMusic object; the tests expect only one to remain across
        // scenes.
        GameObject music = Make("Music");
        music.tag = "GameMusic";
        music.AddComponent<AudioSource>();
        music.AddComponent<SoundNotReset>();
        // Levels get no LoadGame menu.
        if (n.StartsWith("Tuto") || n.StartsWith("Projet")) {
            Level(n);
            return;
        }
        // One LoadGame on the Menu object handles every menu button of the scene.
        var load = Make("Menu").AddComponent<LoadGame>();
        if (n == "Menu") Buttons(load, null, "Game", "Continuer", "Quitter");
        else if (n == "MenuDifficult") {
            Buttons(load, null, "Tuto");
            GameObject[] levels = Buttons(load, null, "D1", "D2", "D3", "D4", "D5");
            // D1 to D5 are given to its fields mybutton1 to mybutton5.
            var check = Make("Unlocks").AddComponent<CheckPlayerSaveOnMenuDif>();
            for (int i = 0; i < levels.Length; i++) Set(check, "mybutton" + (i + 1), levels[i]);
        }
        else if (n == "MenuTuto") Records(Make("Records").AddComponent<RecordTuto>(), Buttons(load, null, "Tuto1", "Tuto2", "Tuto3", "Tuto4", "Tuto5"));
        else if (n == "MenuD1") Records(Make("Records").AddComponent<Record>(), Buttons(load, null, Enumerable.Range(1, 10).Select(i => "L" + i).ToArray()));
        else Buttons(load, null, "Game");
    }

    /// <summary>TutoN and ProjetN: the player goes right from (0, 0) to the finish at (10, 0).</summary>
    static void Level(string n) {
        // The index joins the number with 0 for a tutorial or 1 for a level: Tuto3 gives "30",
        // Projet1 "11", Projet10 "101".
        bool tuto = n.StartsWith("Tuto");
        int number = int.Parse(n.Substring(tuto ? 4 : 6));
        string index = number + (tuto ? "0" : "1");
        // Tuto5 leads to MenuDifficult and Projet10 to MenuD1; every other level leads to the next
        // number.
        string next = tuto ? (number < 5 ? "Tuto" + (number + 1) : "MenuDifficult") : (number < 10 ? "Projet" + (number + 1) : "MenuD1");

        GameObject player = Make("characters_0 1", 0, 0);
        player.tag = "Player";
        var movement = player.AddComponent<PlayerMovement>();
        // At 5 units per second the player covers 0.1 per frame and reaches within 1 unit of the
        // finish, at x 9, after about 1.8 s.
        movement.moveSpeed = 5;
        movement.rb = player.AddComponent<Rigidbody2D>();
        movement.anim = player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        Make("Dash sound").AddComponent<AudioSource>();
        // The template fireball sits at (-100, -100), far from everything it could touch.
        GameObject fireball = Make("Fireball", -100, -100);
        movement.fireball = fireball.AddComponent<Rigidbody2D>();
        fireball.AddComponent<KillMonster>();

        Make("Timer").AddComponent<TextMesh>().gameObject.AddComponent<Timer>();

        GameObject endMenu = Make("End menu");
        // Starts hidden, so its texts and Next button stay unclickable until the level is
        // finished.
        endMenu.SetActive(false);
        var finish = Make("Finish", 10, 0).AddComponent<LoadLevel>();
        finish.indexNameDif = index;
        finish.EndLevelMenu = endMenu;
        var end = Make("Level end").AddComponent<NextLevel>();
        end.levelname = next;
        end.indexNameDif = index;
        end.Text = Make("Time", 0, 20, endMenu).AddComponent<Text>();
        end.TextRecord = Make("Record", 0, 20, endMenu).AddComponent<Text>();
        Buttons(end, endMenu, "Next");

        GameObject pauseMenu = Make("Pause menu");
        pauseMenu.SetActive(false);
        var pause = Make("Pause").AddComponent<PauseMenu>();
        pause.PauseMenuUI = pauseMenu;
        Buttons(pause, pauseMenu, "Restart", "Menu");

        // Patrols between (5, 3) and (5, 6) at 2 units per second, 0.04 per frame.
        GameObject monster = Make("Monster", 5, 3);
        monster.tag = "Monster";
        var patrol = monster.AddComponent<MonsterMove>();
        patrol.speed = 2;
        patrol.waypoints = new[] { Make("Monster waypoint 1", 5, 3).transform, Make("Monster waypoint 2", 5, 6).transform };
        monster.AddComponent<PlayerKill>();

        GameObject snake = Make("Snake", 0, -6);
        snake.tag = "Snake";
        var crawl = snake.AddComponent<MonsterMove>();
        crawl.speed = 2;
        crawl.waypoints = new[] { Make("Snake waypoint", 6, -6).transform, Make("Snake spawn", 0, -6).transform };
        // spawn is reached by reflection; the killer at x 3 is within 1 unit of the snake once it
        // passes x 2.
        Set(Make("Killer", 3, -6).AddComponent<EnnemiKill>(), "spawn", crawl.waypoints[1]);

        Make("Camera").AddComponent<RightCamera>();
    }
}
