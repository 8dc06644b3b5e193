/*
 * Reacts when the Player touches this object by freezing time and saving the run's time as the
 * best time for this level key if it is the first or a faster one. It then shows the end menu and
 * raises GameIsPaused?, which NextLevel reads to fill its texts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{

    public string levelname = "enter level name";
    public string indexNameDif = "index level + dif";
    
    public GameObject EndLevelMenu;

    public static bool GameIsPaused = false;

    private void OnCollisionEnter2D(Collision2D col) {

        if (col.transform.CompareTag("Player"))
        {
            
            Time.timeScale = 0f;

            // GetInt gives 0 for a key never set, so the first finish takes the else branch.
            int valueNewRecord = PlayerPrefs.GetInt("IsNewRecord?-" + indexNameDif);
            float myTimeInGame = PlayerPrefs.GetFloat("TimerFloat");

            if (valueNewRecord == 1)
            {   
                // Lower is better: a stored 12.5 is replaced by a run of 10.2 but kept against
                // 14.0.
                if (myTimeInGame < PlayerPrefs.GetFloat("NewRecord-" + indexNameDif))
                {
                    PlayerPrefs.SetFloat("NewRecord-" + indexNameDif, myTimeInGame);
                    PlayerPrefs.Save();
                }


            } else {
            
                PlayerPrefs.SetInt("IsNewRecord?-" + indexNameDif, 1);
                PlayerPrefs.SetFloat("NewRecord-" + indexNameDif, myTimeInGame);
                PlayerPrefs.Save();
            }
        
            PlayerPrefs.Save();
            EndLevelMenu.SetActive(true);
            PlayerPrefs.SetInt("GameIsPaused?",1);

        }    
    }

}
