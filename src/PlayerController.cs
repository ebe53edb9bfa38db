/*
 * Moves a 2D physics character from keyboard input every frame. Space jumps once until a trigger
 * re-arms it. Arrow or A/D keys push the character sideways up to a speed cap and drive the walk
 * animation. Leaving the play area puts it back at a start point with a sound. A trigger whose
 * name contains "flag" loads the scene chosen by the stage field, and R reloads the current scene.
 */
using UnityEngine;
using System;

using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    float jumpForce = 260.0f;
    float walkForce = 10.0f;
    float maxWalkSpeed = 1.5f;

    Rigidbody2D rigid2D;
    Animator animator;
    AudioSource DAudio;

    bool jumpAble = true;
    public int stage;

    // Start is called before the first frame update
    void Start()
    {
        rigid2D = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        DAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && jumpAble)
        {
            // Zeroing vertical velocity first makes each jump equally high, whether the body was
            // rising or falling.
            rigid2D.velocity = new Vector2(rigid2D.velocity.x, 0);
            rigid2D.AddForce(transform.up * jumpForce);
            jumpAble = false;
            animator.SetTrigger("jump");
        }

        int key = 0;
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            key = 1;
            animator.SetBool("walk", true);
        }
        else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            key = -1;
            animator.SetBool("walk", true);
        }
        else
        {
            animator.SetBool("walk", false);
        }

        // Force is added only below maxWalkSpeed, so speed can pass the cap by one frame's push;
        // at 1.4 a push still applies.
        float speedx = Mathf.Abs(rigid2D.velocity.x);
        if (speedx < maxWalkSpeed)
        {
            rigid2D.AddForce(transform.right * key * walkForce);
        }

        if (rigid2D.velocity.y == 0)
        {
            // While vertical velocity is exactly zero, the animation runs at half the horizontal
            // speed: 1.5 gives 0.75, and standing still gives 0.
            animator.speed = speedx / 2.0f;
        }
        else
        {
            animator.speed = 1.0f;
        }

        if (key != 0)
        {
            // An x scale of 1 or -1 mirrors the sprite toward the pressed direction.
            transform.localScale = new Vector3(key, 1, 1);
        }



        if (transform.position.y < -10.0f||transform.position.x>4f||transform.position.x<-4f )
        {
            transform.position = new Vector2(-3f, -3.2f);
            DAudio.Play();
        }

        if (Input.GetKey(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.name.Contains("flag"))
        {
            Debug.Log("성공");
            switch(stage)
            {
                case 1:
                    SceneManager.LoadScene("stage2");
                    break;
                case 2:
                    SceneManager.LoadScene("stage3");
                    break;
                case 3:
                    SceneManager.LoadScene("stage4");
                    break;
                default:
                    SceneManager.LoadScene("ClearScene");
                    break;
            }
            return;
        }
        else
        {
            // Any trigger other than a flag, including a Bone, re-enables jumping.
            jumpAble = true;
        }
        //발판 닿으면 jumpAble

        //본 충돌 감지

        if (collision.gameObject.name.Contains("Bone"))
        {
            collision.gameObject.SetActive(false);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name.Contains("Tel"))
        {
            this.gameObject.transform.position = new Vector2(0.7f, -3.8f);
        }
    }
}
