/*
 * Acts as a hazard for the player object, which it finds by name at start. When a Player-tagged
 * collider touches or leaves it, it plays the Dead animation and sound, removes the player's
 * Rigidbody2D, and reloads the current scene after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerKill : MonoBehaviour
{
    
    Rigidbody2D rb;
    Animator anim;

    GameObject Player;

    AudioSource audioData;

    [SerializeField]
    private Transform spawn;

    private void Start() {
        Player = GameObject.Find("characters_0 1");

        anim = Player.GetComponent<Animator>();
        rb = Player.GetComponent<Rigidbody2D>();
        audioData = Player.GetComponent<AudioSource>();  
    }

    private void OnCollisionEnter2D(Collision2D col) {
        if (col.transform.CompareTag("Player")) {
             anim.Play("Dead");
             audioData.Play(0);
             StartCoroutine(DieAndReload());
        }

        
    }


        private void OnCollisionExit2D(Collision2D col)
    {
        if (col.transform.CompareTag("Player"))
        {
            anim.Play("Dead");
            audioData.Play(0);
           StartCoroutine(DieAndReload());

           Destroy(rb);

        }
    }

    public IEnumerator DieAndReload ()
    {   

        Destroy(rb);
        // While IsDead? is 1, PlayerMovement refuses to fire.
        PlayerPrefs.SetInt("IsDead?",1);
        // WaitForSeconds counts scaled time, so the reload only happens while Time.timeScale is
        // above zero.
        yield return new WaitForSeconds(1);
        PlayerPrefs.SetInt("IsDead?",0);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }
}
