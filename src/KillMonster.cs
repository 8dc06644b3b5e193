/*
 * Destroys any object tagged Monster that collides with this object.
 */
using UnityEngine;

public class KillMonster : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "Monster") {
            Destroy(coll.gameObject);
        }
    }
}
