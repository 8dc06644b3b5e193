/*
 * Refreshes a best-times screen for ten levels every frame. Each key NewRecord-N1 (11, 21, up to
 * 101) shows its time with two decimals, or x when the value is zero or missing. A non-zero time
 * also activates the button of the following level. This script never changes mybutton1, and the
 * tenth time enables no button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Record : MonoBehaviour
{

    /// <summary>
    /// Text1 to Text10 show the times of keys 11 to 101, in that order.
    /// </summary>
    public Text Text1;
    public Text Text2;
    public Text Text3;
    public Text Text4;
    public Text Text5;
    public Text Text6;
    public Text Text7;
    public Text Text8;
    public Text Text9;
    public Text Text10;


    /// <summary>
    /// mybuttonK is shown only when the time for the previous level exists, and mybutton1 keeps its
    /// state from the scene.
    /// </summary>
    public GameObject mybutton1;
    public GameObject mybutton2;
    public GameObject mybutton3;
    public GameObject mybutton4;
    public GameObject mybutton5;
    public GameObject mybutton6;
    public GameObject mybutton7;
    public GameObject mybutton8;
    public GameObject mybutton9;
    public GameObject mybutton10;

    // Start is called before the first frame update
    void Start()
    {
        
    }


    /// <summary>
    /// Every key is read up to twice per frame, so the screen follows PlayerPrefs changes without a
    /// reload.
    /// </summary>
    void Update() {


        // GetFloat returns 0 for a missing key, so a level never finished and a saved 0 both count
        // as having no record.
        if ((PlayerPrefs.GetFloat("NewRecord-" + 11) == 0)) {
            Text1.text = "x";
            mybutton2.SetActive(false);
        } else {
            // The format f2 keeps two decimals, so a stored 7.5 shows as 7.50.
            Text1.text = PlayerPrefs.GetFloat("NewRecord-" + 11).ToString("f2");
            mybutton2.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 21) == 0)) {
            Text2.text = "x";
            mybutton3.SetActive(false);
        } else {
            Text2.text = PlayerPrefs.GetFloat("NewRecord-" + 21).ToString("f2");
            mybutton3.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 31) == 0)) {
            Text3.text = "x";
            mybutton4.SetActive(false);
        } else {
            Text3.text = PlayerPrefs.GetFloat("NewRecord-" + 31).ToString("f2");
            mybutton4.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 41) == 0)) {
            Text4.text = "x";
            mybutton5.SetActive(false);
        } else {
            Text4.text = PlayerPrefs.GetFloat("NewRecord-" + 41).ToString("f2");
            mybutton5.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 51) == 0)) {
            Text5.text = "x";
            mybutton6.SetActive(false);
        } else {
            Text5.text = PlayerPrefs.GetFloat("NewRecord-" + 51).ToString("f2");
            mybutton6.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 61) == 0)) {
            Text6.text = "x";
            mybutton7.SetActive(false);
        } else {
            Text6.text = PlayerPrefs.GetFloat("NewRecord-" + 61).ToString("f2");
            mybutton7.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 71) == 0)) {
            Text7.text = "x";
            mybutton8.SetActive(false);
        } else {
            Text7.text = PlayerPrefs.GetFloat("NewRecord-" + 71).ToString("f2");
            mybutton8.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 81) == 0)) {
            Text8.text = "x";
            mybutton9.SetActive(false);
        } else {
            Text8.text = PlayerPrefs.GetFloat("NewRecord-" + 81).ToString("f2");
            mybutton9.SetActive(true);
        }

        if ((PlayerPrefs.GetFloat("NewRecord-" + 91) == 0)) {
            Text9.text = "x";
            mybutton10.SetActive(false);
        } else {
            Text9.text = PlayerPrefs.GetFloat("NewRecord-" + 91).ToString("f2");
            mybutton10.SetActive(true);
        }


        // The last time has no next button to unlock.
        if ((PlayerPrefs.GetFloat("NewRecord-" + 101) == 0)) {
            Text10.text = "x";
        } else {
            Text10.text = PlayerPrefs.GetFloat("NewRecord-" + 101).ToString("f2");
        }
    }
}
