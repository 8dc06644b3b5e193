/*
 * Drives the end-of-level panel. It restarts time when the scene starts, fills the run and record
 * texts once LoadLevel raises GameIsPaused?, and loads the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NextLevel : MonoBehaviour
{
    public string levelname = "enter level name";
    public string indexNameDif = "index level + dif";
    public Text Text;
    public Text TextRecord;

    void Start() {
        Time.timeScale = 1f;

    }

     void Update() {

        if (PlayerPrefs.GetInt("GameIsPaused?") == 1)
        {
            AtEnd();
        }
    }

    private void AtEnd(){

        Text.text = PlayerPrefs.GetFloat("TimerFloat").ToString("f2");
        TextRecord.text = PlayerPrefs.GetFloat("NewRecord-" + indexNameDif).ToString("f2");
        // Clearing the flag makes the texts fill once per finish rather than every frame.
        PlayerPrefs.SetInt("GameIsPaused?", 0);
    }

    public void Next(){ 
        PlayerPrefs.SetString("LevelToLoad", levelname);
        Time.timeScale = 1f;
        SceneManager.LoadScene(levelname);
    }
}
