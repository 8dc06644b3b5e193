/*
 * Reads the input axes each frame to drive the animator and to fire, and moves the Rigidbody2D in
 * FixedUpdate. A Jump press is stored in a flag and turned into a dash, with its sound, in the
 * next FixedUpdate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public float  moveSpeed;
    public float fireballSpeed = 8f;

    public Rigidbody2D  fireball;

    private Vector3 velocity = Vector3.zero;
    private Vector3 tempVectDash;
    public Rigidbody2D rb;
    public Animator anim;
    private bool jump;

    GameObject Sample_dash;
    AudioSource dash_audio;

    void Start() {
        Sample_dash = GameObject.Find("Dash sound");   
        dash_audio = Sample_dash.GetComponent<AudioSource>();

    }

   
    void Update() {
        
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");

        anim.SetFloat("Horizontal",x);
        anim.SetFloat("Vertical",y);
        anim.SetBool("Jump", false);
        

        // Firing spawns the fireball prefab at the player unless PlayerKill has set IsDead?.
        if (Input.GetButtonDown("Fire1") && PlayerPrefs.GetInt("IsDead?") == 0) {
            Instantiate (fireball, transform.position, Quaternion.Euler(new Vector2(0f, 0f)));
        }



        if (Input.GetButtonDown("Jump")) {
            anim.SetBool("Jump", true);
            jump = true;
            

        }


    }


    void FixedUpdate() {

        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");



        Vector3 dir = new Vector3(x, y, 0.0f);
        // Normalizing gives every non-zero input the same length, so diagonal and partial input
        // move as fast as full straight input.
        dir = dir.normalized * (moveSpeed * Time.deltaTime);


        rb.MovePosition(rb.transform.position + dir);



        if (jump == true) {
            dash_audio.Play(0);
            jump = false;
            Jump();
        }

    }

    private void Jump() {

        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");

        // With both axes inside plus or minus 0.1 the dash goes right: no input gives the
        // direction (1, 0).
        if (x < 0.1 && y < 0.1 && y > -0.1 && x > -0.1) { x = 1; } 

        anim.SetBool("Jump", true);


        Vector3 dir = new Vector3(x, y, 0.0f);
        dir = dir.normalized * (moveSpeed * Time.deltaTime);
        // The dash covers 24 ordinary movement steps in one MovePosition.
        rb.MovePosition(rb.transform.position + dir*8*3);
        jump = false;
    }

}
