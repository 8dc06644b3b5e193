/*
 * Holds public parameterless methods, usable as UI button handlers, that each load one scene by
 * name or quit the application. Continuer resumes the scene name stored under LevelToLoad, which
 * NextLevel.Next writes, and falls back to Projet1 when that key was never saved. LoadScene only
 * finds these names if the scenes are in the build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGame : MonoBehaviour
{
   
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    public void Game(){
        SceneManager.LoadScene("MenuDifficult");
    }

    public void Quitter(){
        Application.Quit();
    }

     public void Continuer(){
         // Checking HasKey first avoids loading with a name read from a key that was never
         // written.
         if (PlayerPrefs.HasKey("LevelToLoad"))
         {
             SceneManager.LoadScene(PlayerPrefs.GetString("LevelToLoad"));

         }
         else
         {
             // With no saved level, play starts at the first regular level.
             SceneManager.LoadScene("Projet1");
         }
    }

     public void Tuto(){
        SceneManager.LoadScene("MenuTuto");
    }

    /// <summary>
    /// D1 to D5 each open the menu scene with the same suffix.
    /// </summary>
    public void D1(){
        SceneManager.LoadScene("MenuD1");
    }

    public void D2(){
        SceneManager.LoadScene("MenuD2");
    }

    public void D3(){
        SceneManager.LoadScene("MenuD3");
    }

    public void D4(){
        SceneManager.LoadScene("MenuD4");
    }

    public void D5(){
        SceneManager.LoadScene("MenuD5");
    }



    /// <summary>
    /// Tuto1 to Tuto5 load the tutorial scene of the same name directly.
    /// </summary>
    public void Tuto1(){
        SceneManager.LoadScene("Tuto1");
    }

    public void Tuto2(){
        SceneManager.LoadScene("Tuto2");
    }
    public void Tuto3(){
        SceneManager.LoadScene("Tuto3");
    }
    public void Tuto4(){
        SceneManager.LoadScene("Tuto4");
    }
    public void Tuto5(){
        SceneManager.LoadScene("Tuto5");
    }

    /// <summary>
    /// L1 to L10 map the number N to the scene ProjetN.
    /// </summary>
    public void L1(){
        SceneManager.LoadScene("Projet1");
    }

    public void L2(){
        SceneManager.LoadScene("Projet2");
    }

    public void L3(){
        SceneManager.LoadScene("Projet3");
    }

    public void L4(){
        SceneManager.LoadScene("Projet4");
    }

    public void L5(){
        SceneManager.LoadScene("Projet5");
    }

    public void L6(){
        SceneManager.LoadScene("Projet6");
    }

    public void L7(){
        SceneManager.LoadScene("Projet7");
    }

    public void L8(){
        SceneManager.LoadScene("Projet8");
    }

    public void L9(){
        SceneManager.LoadScene("Projet9");
    }

    public void L10(){
        SceneManager.LoadScene("Projet10");
    }


    

}
