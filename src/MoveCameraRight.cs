/*
 * Adds no behavior, since Start and Update are both empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveCameraRight : MonoBehaviour{

    void Start(){
       
    }

    void Update(){
       
    }
}
