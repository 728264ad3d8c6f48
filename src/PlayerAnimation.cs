/*
 * Each frame, picks one animator state from the character's PlayerMovement and Rigidbody2D, which
 * Start fetches: dead comes first, then jump while any vertical velocity remains, then run.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    private Animator anim;
    private PlayerMovement movement;
    private Rigidbody2D rb;

    private void Start()
    {
        anim = GetComponent<Animator>();
        movement = GetComponent<PlayerMovement>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (movement.isDead)
        {
            anim.Play("dead");
        }
        else if (rb.velocity.y != 0)
        {
            anim.Play("jump");
        }
        else
        {
            anim.Play("run");
        }
    }
}
