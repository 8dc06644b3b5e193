using UnityEngine;

/// <summary>
/// Scrolls this object continuously at a constant speed.
/// </summary>
public class RightCamera : MonoBehaviour
{

    public float speed = 10.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // transform.right is world space, so the move is made in world space too.
        transform.Translate(transform.right * Time.deltaTime * speed, Space.World);
    }
}
