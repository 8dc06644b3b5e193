using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows each level-select button only once its PlayerPrefs unlock flag is non-zero, and rechecks
/// every frame.
/// </summary>
public class CheckPlayerSaveOnMenuDif : MonoBehaviour {
    public GameObject mybutton1;
    public GameObject mybutton2;
    public GameObject mybutton3;
    public GameObject mybutton4;
    public GameObject mybutton5;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        // A missing key reads as 0, so on a fresh save every button starts hidden.
        if (PlayerPrefs.GetInt("Tutorial") == 0) {
            mybutton1.SetActive(false);
        } else {
            mybutton1.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Difficulty1") == 0) {
            mybutton2.SetActive(false);
        } else {
            mybutton2.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Difficulty2") == 0) {
            mybutton3.SetActive(false);
        } else {
            mybutton3.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Difficulty3") == 0) {
            mybutton4.SetActive(false);
        } else {
            mybutton4.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Difficulty4") == 0) {
            mybutton5.SetActive(false);
        } else {
            mybutton5.SetActive(true);
        }

        // Once the record under key 50 is non-zero, the Tutorial flag is set.
        if ((PlayerPrefs.GetFloat("NewRecord-" + 50) != 0)) {
            PlayerPrefs.SetInt("Tutorial", 1);
        }

    }
}
