/*
 * Applies the level record pattern to five tutorial keys, NewRecord-10 to NewRecord-50. Each key
 * shows its time or x, and a recorded time enables the button of the next tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RecordTuto : MonoBehaviour {

    public Text Text1;
    public Text Text2;
    public Text Text3;
    public Text Text4;
    public Text Text5;


    /// <summary>
    /// mybutton1 is never changed here, so the first tutorial stays as placed in the scene.
    /// </summary>
    public GameObject mybutton1;
    public GameObject mybutton2;
    public GameObject mybutton3;
    public GameObject mybutton4;
    public GameObject mybutton5;

    // Start is called before the first frame update
    void Start() {

    }

    /// <summary>
    /// Update rereads PlayerPrefs every frame, so a record saved elsewhere shows without reloading.
    /// </summary>
    void Update() {

        // While NewRecord-10 reads 0, Text1 shows x and mybutton2 stays hidden.
        if ((PlayerPrefs.GetFloat("NewRecord-" + 10) == 0)) {
            Text1.text = "x";
            mybutton2.SetActive(false);
        } else {
            Text1.text = PlayerPrefs.GetFloat("NewRecord-" + 10).ToString("f2");
            mybutton2.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 20) == 0)) {
            Text2.text = "x";
            mybutton3.SetActive(false);
        } else {
            Text2.text = PlayerPrefs.GetFloat("NewRecord-" + 20).ToString("f2");
            mybutton3.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 30) == 0)) {
            Text3.text = "x";
            mybutton4.SetActive(false);
        } else {
            Text3.text = PlayerPrefs.GetFloat("NewRecord-" + 30).ToString("f2");
            mybutton4.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 40) == 0)) {
            Text4.text = "x";
            mybutton5.SetActive(false);
        } else {
            Text4.text = PlayerPrefs.GetFloat("NewRecord-" + 40).ToString("f2");
            mybutton5.SetActive(true);
        }

        // The fifth time unlocks no button.
        if ((PlayerPrefs.GetFloat("NewRecord-" + 50) == 0)) {
            Text5.text = "x";
        } else {
            Text5.text = PlayerPrefs.GetFloat("NewRecord-" + 50).ToString("f2");
        }
    }
}
