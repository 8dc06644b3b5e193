using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Empty component; it does nothing each frame.
/// </summary>
public class camerafollow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {}

    // Update is called once per frame
    void Update()
    {
    }
}
