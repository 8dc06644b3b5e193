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

        // Only the first copy found is kept; which one that is depends on search order.
        if (musicObject.Length == 1) {
            GetComponent<AudioSource>().Play();
        } else {
            for (int i = 1; i < musicObject.Length; i++) {
                Destroy(musicObject[i]);
            }
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

}
