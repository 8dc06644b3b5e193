/*
 * Shows the seconds elapsed since Start on this object's TextMesh and writes them to TimerFloat
 * every frame, which is where LoadLevel reads the finish time.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Timer : MonoBehaviour {
    float startTime;
    string timerText;

    void Start() {
        startTime = Time.time;
    }

    void Update() {
        float t = Time.time - startTime;
        // Minutes and seconds wrap every hour: t = 3725 gives 02 and 5.00.
        float t2 = t % 3600;
        string minutes = ((int)t2 / 60).ToString("00");
        string seconds = (t2 % 60).ToString("f2");

        timerText = t.ToString("f2");
        GetComponent<TextMesh>().text = timerText;
        PlayerPrefs.SetFloat("TimerFloat", t);
        PlayerPrefs.SetString("Minute", minutes);
        PlayerPrefs.SetString("Seconde", seconds);
        PlayerPrefs.Save();
    }
}
