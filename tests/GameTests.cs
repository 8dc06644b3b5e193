using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a new run of the example's scenes, with no saved prefs.</summary>
public class GameTests {
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");

    public GameTests() {
        File.Delete(prefs);
        PauseMenu.GameIsPaused = false;
        Example.Start(prefs);
    }

    static void Do(params string[] lines) {
        foreach (string line in lines) Assert.True(Example.Do(line), line);
    }

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void ContinueLoadsTheSavedLevelOrElseTheFirst() {
        Do("click Continuer");
        Assert.Equal("Projet1", Scene);
        PlayerPrefs.SetString("LevelToLoad", "Tuto3");
        PlayerPrefs.Save();
        Example.Start(prefs);
        Do("click Continuer");
        Assert.Equal("Tuto3", Scene);
    }
}
