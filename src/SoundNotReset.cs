using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps one music player alive across scenes and destroys the extra copies that scenes bring in.
/// </summary>
public class SoundNotReset : MonoBehaviour
{
    private GameObject[] musicObject;

    // Start is called before the first frame update
    void Start()
    {
      musicObject = GameObject.FindGameObjectsWithTag("GameMusic");

        // The copy that already plays is kept, whatever the search order.
        if (musicObject.Length == 1) {
            GetComponent<AudioSource>().Play();
        } else {
            for (int i = 0; i < musicObject.Length; i++) {
                if (!musicObject[i].GetComponent<AudioSource>().isPlaying) {
                    Destroy(musicObject[i]);
                }
            }
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

}
