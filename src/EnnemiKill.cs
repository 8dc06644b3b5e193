/*
 * Sends any colliding object tagged Snake back to the position of the serialized spawn transform.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnnemiKill : MonoBehaviour
{

    [SerializeField]
    private Transform spawn;

    private void OnCollisionEnter2D(Collision2D col) {
        if (col.transform.CompareTag("Snake")) {
            col.transform.position = spawn.position;
        }
    }
}
