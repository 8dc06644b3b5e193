using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Cancel toggles the pause menu by freezing or restoring timeScale.
/// </summary>
public class PauseMenu : MonoBehaviour
{

    /// <summary>
    /// A static field survives scene loads, so Restart and Menu clear it.
    /// </summary>
    public static bool GameIsPaused = false;
    public GameObject PauseMenuUI;

    // Update is called once per frame
    void Update() {

        if (Input.GetButtonDown("Cancel")) {  //Escape
            if (GameIsPaused) {
                Resume();
            }
            else {
                Pause();
            }
        }

    }

    void Resume() {
        PauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    void Pause() {
        PauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void Restart() {
        // Restore time first, or the reloaded scene would start frozen.
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Menu() {
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene("MenuDifficult");
    }
}
