/*
 * Plays scripted lines through Example.Do and checks the active scene, positions, shown objects
 * and saved prefs against the expected game rules. The constructor deletes the prefs file before
 * Example.Start reads it and resets the static pause flag, so no test sees another's saves or
 * pause. Engine state lives in statics and all tests share one prefs path, which is why parallel
 * runs are disabled. Times and distances in assertions follow from 0.02 s frames: one second is 50
 * frames, and at 5 units per second the player moves 0.1 per frame.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a new run of the example's scenes, with no saved prefs and a point as the
/// decimal separator.</summary>
public class GameTests {
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");

    public GameTests() {
        // Deleted before Start, so PlayerPrefs.Load finds no file and begins empty.
        File.Delete(prefs);
        // A static survives from one test to the next, so a pause left by an earlier test would
        // otherwise leak in.
        PauseMenu.GameIsPaused = false;
        // Makes the ToString("f2") comparisons below use a point.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Example.Start(prefs);
    }

    static void Do(params string[] lines) {
        // The line is the failure message, so a rejected command is named.
        foreach (string line in lines) Assert.True(Example.Do(line), line);
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static GameObject Find(string name) => GameObject.Find(name);
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static Vector3 Player => Find("characters_0 1").transform.position;
    static int IsDead => PlayerPrefs.GetInt("IsDead?");

    [Fact]
    public void MenuButtonsLoadTheirSceneByName() {
        for (int i = 1; i <= 10; i++) {
            // Every record and Difficulty flag is set first so that each button used below can be
            // shown, since clicking a hidden one does nothing.
            PlayerPrefs.SetFloat("NewRecord-" + i + "0", 5);
            PlayerPrefs.SetFloat("NewRecord-" + i + "1", 5);
            PlayerPrefs.SetInt("Difficulty" + i, 1);
        }
        var buttons = new[] { ("Menu", "Game", "MenuDifficult"), ("MenuDifficult", "Tuto", "MenuTuto"), ("MenuD2", "Game", "MenuDifficult") }
            .Concat(Enumerable.Range(1, 5).Select(i => ("MenuDifficult", "D" + i, "MenuD" + i)))
            .Concat(Enumerable.Range(1, 5).Select(i => ("MenuTuto", "Tuto" + i, "Tuto" + i)))
            .Concat(Enumerable.Range(1, 10).Select(i => ("MenuD1", "L" + i, "Projet" + i)));
        foreach ((string menu, string button, string scene) in buttons) {
            SceneManager.LoadScene(menu);
            // wait 0.04 runs two frames, so the menu's Start has run before the click.
            Do("wait 0.04", "click " + button);
            Assert.Equal(scene, Scene);
        }
    }

    [Fact]
    public void ContinueLoadsTheSavedLevelOrElseTheFirstButNoSceneOutsideTheBuild() {
        Do("click Continuer");
        // With no saved LevelToLoad, Continuer is expected to open the first level.
        Assert.Equal("Projet1", Scene);
        PlayerPrefs.SetString("LevelToLoad", "Tuto3");
        PlayerPrefs.Save();
        // A second Start reads the saved file back, as a new run would.
        Example.Start(prefs);
        Do("click Continuer");
        Assert.Equal("Tuto3", Scene);
        // Projet11 is not in the build list: LoadScene only writes an error, so the scene stays
        // Menu.
        PlayerPrefs.SetString("LevelToLoad", "Projet11");
        SceneManager.LoadScene("Menu");
        Do("click Continuer");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void QuitEndsTheProgram() {
        Do("click Quitter");
        Assert.True(Host.quit);
    }

    [Fact]
    public void DifficultyButtonsFollowTheirFlagsAndTutorialFiveSetsTutorial() {
        string[] levels = { "D1", "D2", "D3", "D4", "D5" };
        Do("click Game");
        // The difficulty buttons are expected hidden before any flag is set.
        Assert.All(levels, d => Assert.Null(Find(d)));
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
        PlayerPrefs.SetInt("Difficulty2", 1);
        PlayerPrefs.SetFloat("NewRecord-50", 12.5f);
        // The flags change after the menu opened, so the expected change shows they are read again
        // on later frames.
        Do("wait 0.04");
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal(new[] { true, false, true, false, false }, levels.Select(d => Find(d) != null));
    }

    [Fact]
    public void DifficultyOneShowsRecordsAndUnlocksTheNextLevel() {
        // NewRecord-11 is Projet1's record, from index "1" plus "1".
        PlayerPrefs.SetFloat("NewRecord-11", 12.5f);
        PlayerPrefs.SetInt("Tutorial", 1);
        Do("click Game", "click D1");
        Assert.Equal(new[] { "12.50", "x", "x" }, new[] { "Record1", "Record2", "Record10" }.Select(Text));
        Assert.NotNull(Find("L2"));
        Assert.Null(Find("L3"));
    }

    [Fact]
    public void TutorialMenuShowsRecordsAndUnlocksTheNextTutorial() {
        // NewRecord-10 is Tuto1's record.
        PlayerPrefs.SetFloat("NewRecord-10", 12.5f);
        Do("click Game", "click Tuto");
        Assert.Equal(new[] { "12.50", "x", "x" }, new[] { "Record1", "Record2", "Record5" }.Select(Text));
        Assert.NotNull(Find("Tuto2"));
        Assert.Null(Find("Tuto3"));
    }

    [Fact]
    public void TimerShowsTheSecondsSinceTheLevelBeganAndStandsStillWhileFrozen() {
        Do("click Continuer", "wait 1");
        TextMesh timer = Find("Timer").GetComponent<TextMesh>();
        // 50 frames of 0.02 s give 1.00.
        Assert.Equal("1.00", timer.text);
        Assert.Equal(1f, PlayerPrefs.GetFloat("TimerFloat"), 3);
        Assert.Equal(("00", "1.00"), (PlayerPrefs.GetString("Minute"), PlayerPrefs.GetString("Seconde")));
        // Cancel pauses: timeScale 0 makes deltaTime 0, so the timer text must not move.
        Do("press Cancel");
        string shown = timer.text;
        Do("wait 1");
        Assert.Equal(shown, timer.text);
    }

    [Fact]
    public void FinishingFreezesTimeKeepsTheTimeAndShowsTheEndMenu() {
        Do("click Continuer", "hold Horizontal 1", "wait 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("End menu"));
        // At 0.1 per frame the player is within 1 unit of the finish at (10, 0) after about 1.8 s,
        // hence the range.
        Assert.InRange(PlayerPrefs.GetFloat("NewRecord-11"), 1.7f, 1.9f);
    }

    [Fact]
    public void OnlyAFasterTimeReplacesTheRecord() {
        Do("click Continuer", "hold Horizontal 1", "wait 2");
        float first = PlayerPrefs.GetFloat("NewRecord-11");
        // This run idles 1 s before moving, so its time of about 2.8 s must not replace the first
        // record.
        Do("press Cancel", "click Restart", "hold Horizontal 0", "wait 1", "hold Horizontal 1", "wait 2");
        Assert.Equal(first, PlayerPrefs.GetFloat("NewRecord-11"));
        // A dash adds 2.4 units to the right while the axis is still held, so this run finishes
        // sooner.
        Do("press Cancel", "click Restart", "press Jump", "wait 2");
        Assert.True(PlayerPrefs.GetFloat("NewRecord-11") < first);
    }

    [Fact]
    public void EndMenuShowsTheTimesOnceAndNextLoadsTheNextLevel() {
        // Next is under the hidden end menu, so this click must leave the scene at Projet1.
        Do("click Continuer", "click Next");
        Assert.Equal("Projet1", Scene);
        Do("hold Horizontal 1", "wait 2");
        Assert.Equal(PlayerPrefs.GetFloat("TimerFloat").ToString("f2"), Text("Time"));
        Assert.Equal(PlayerPrefs.GetFloat("NewRecord-11").ToString("f2"), Text("Record"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameIsPaused?"));
        Do("click Next");
        Assert.Equal(("Projet2", "Projet2", 1f), (Scene, PlayerPrefs.GetString("LevelToLoad"), Time.timeScale));
    }

    [Fact]
    public void CancelPausesAndResumesAndThePauseMenuRestartsOrLeaves() {
        Do("click Continuer", "press Cancel");
        Assert.NotNull(Find("Pause menu"));
        Assert.Equal(0f, Time.timeScale);
        Do("press Cancel");
        Assert.Null(Find("Pause menu"));
        Assert.Equal(1f, Time.timeScale);
        // After Restart the axis is still held, so the new player moves one 0.02 s frame at 5
        // units per second: x = 0.1.
        Do("hold Horizontal 1", "wait 0.5", "press Cancel", "click Restart");
        Assert.Equal(("Projet1", 1f), (Scene, Time.timeScale));
        Assert.Equal(0.1f, Player.x, 3);
        Do("press Cancel", "click Menu");
        Assert.Equal(("MenuDifficult", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void CancelPausesAgainAfterRestart() {
        // The reload must leave the game unpaused, so Cancel pauses again.
        Do("click Continuer", "press Cancel", "click Restart", "press Cancel");
        Assert.NotNull(Find("Pause menu"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void AxesMoveThePlayerNoFasterDiagonallyAndFireLeavesAFireball() {
        // With both axes at 1 the player is expected to move 5 units in a second, not 5 × √2, so
        // the direction is normalized.
        Do("click Continuer", "hold Horizontal 1", "hold Vertical 1");
        Vector3 start = Player;
        Do("wait 1");
        Assert.Equal(5f, Vector3.Distance(start, Player), 3);
        Do("press Fire1");
        Assert.Equal(Player, Find("Fireball(Clone)").transform.position);
    }

    [Fact]
    public void JumpDashesTwentyFourStepsTheHeldWayOrRightWhenNoneIsHeld() {
        Do("click Continuer", "press Jump");
        Assert.True(Find("characters_0 1").GetComponent<Animator>().GetBool("Jump"));
        Vector3 start = Player;
        Do("wait 0.02");
        // The frame after the Jump press is expected to carry the player 2.4 units right, the
        // direction used when no axis is held.
        Assert.Equal(start.x + 2.4f, Player.x, 3);
        Assert.True(Find("Dash sound").GetComponent<AudioSource>().isPlaying);
        // Horizontal is back at 0 here, so the dash goes straight down.
        Do("hold Vertical -1", "press Jump");
        start = Player;
        Do("wait 0.02");
        Assert.Equal(start.x, Player.x, 3);
        Assert.Equal(start.y - 2.4f, Player.y, 3);
    }

    [Fact]
    public void TouchingTheMonsterKillsThePlayerWhoStopsAndTheLevelReloadsAfterOneSecond() {
        // 0.96 s of walking brings the player to x 4.8, under the monster's column at x 5, before
        // moving up into it.
        Do("click Continuer", "hold Horizontal 1", "wait 0.96", "hold Horizontal 0", "hold Vertical 1");
        // Up to 100 frames are allowed for the patrolling monster and the player to meet.
        for (int frame = 0; frame < 100 && IsDead == 0; frame++) Do("wait 0.02");
        GameObject player = Find("characters_0 1");
        Assert.Equal("Dead", player.GetComponent<Animator>().playing);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        Vector3 at = Player;
        // A dead player should neither move nor fire, and the level should not reload before one
        // second has passed.
        Do("press Fire1", "wait 0.9");
        Assert.Equal((at, 1), (Player, IsDead));
        Assert.Null(Find("Fireball(Clone)"));
        Do("wait 0.2");
        Assert.Equal(("Projet1", 0), (Scene, IsDead));
        Assert.NotSame(player, Find("characters_0 1"));
    }

    [Fact]
    public void MonsterWalksToEachWaypointInTurnAtItsSpeedAndLoops() {
        Do("click Continuer");
        Transform monster = Find("Monster").transform;
        var ways = Enumerable.Range(0, 200).Select(_ => {
            float y = monster.position.y;
            Do("wait 0.02");
            return monster.position.y - y;
        }).ToList();
        // 2 units per second over 0.02 s is 0.04 per frame.
        Assert.All(ways, step => Assert.Equal(0.04f, System.Math.Abs(step), 3));
        var turns = ways.Select(System.Math.Sign).Where((sign, i) => i == 0 || sign != System.Math.Sign(ways[i - 1]));
        // Only sign changes are kept: up to the higher waypoint, down to the lower, then up again.
        Assert.Equal(new[] { 1, -1, 1 }, turns.Take(3));
    }

    [Fact]
    public void FireballDestroysTheMonster() {
        // The player stops at (4.8, 2.4), fires there, then walks down away; the monster's patrol
        // passes within 1 unit of the fireball.
        Do("click Continuer", "hold Horizontal 1", "wait 0.96", "hold Horizontal 0", "hold Vertical 1", "wait 0.48", "hold Vertical 0",
            "press Fire1", "hold Vertical -1", "wait 1");
        Assert.Null(Find("Monster"));
        Assert.Equal(0, IsDead);
    }

    [Fact]
    public void SnakeTouchingTheKillerGoesBackToItsSpawn() {
        Do("click Continuer");
        Transform snake = Find("Snake").transform;
        float before = 0, after = 0;
        for (int frame = 0; frame < 100; frame++) {
            float x = snake.position.x;
            Do("wait 0.02");
            if (snake.position.x < x) (before, after) = (x, snake.position.x);
        }
        // The snake moves right 0.04 per frame from x 0 and meets the killer at x 3 once it is
        // past x 2.
        Assert.InRange(before, 2f, 2.1f);
        // The snake is expected back at its spawn, one 0.04 step along, when it is next measured.
        Assert.Equal(Find("Snake spawn").transform.position.x + 0.04f, after, 3);
    }

    [Fact]
    public void CameraScrollsRightAtItsSpeed() {
        Do("click Continuer");
        Transform camera = Find("Camera").transform;
        float x = camera.position.x;
        Do("wait 1");
        // The camera is expected to move 10 units in 50 frames.
        Assert.Equal(x + 10, camera.position.x, 3);
    }

    [Fact]
    public void OneMusicLivesOnAcrossScenesAndPlays() {
        // One frame lets the first Music run Start before it is found.
        Do("wait 0.02");
        GameObject music = Find("Music");
        Do("click Game", "click Tuto", "click Tuto1");
        // The same object must be the only GameMusic left after three scene loads.
        Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("GameMusic"));
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
    }
}
