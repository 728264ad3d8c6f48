using System.Collections;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 10f;
    public float jumpForce = 12f;
    public float deadHeight = -10f;
    public float deadAnimTime = 1f;
    // Length of the death animation.
    public bool isDead = false;
    public bool isAnimDone = false;
    public bool alphaEqualsOne;

    private Rigidbody2D rb;
    private SpriteRenderer sprite;
    private bool isChange = true;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
    }

    private void FixedUpdate()
    {
        // Runs right at speed and leaves the vertical velocity to gravity.
        if (!isDead)
        {
            rb.velocity = new Vector2(speed, rb.velocity.y);
        }
    }

    /// <summary>
    /// Same screen region and latch as FXChange: a touch in the left half and bottom 60% flips the alpha
    /// once until it ends. A touch that begins in the right half jumps when standing on ground.
    /// </summary>
    private void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.position.x < Screen.width / 2 && touch.position.y < Screen.height * 0.6f)
            {
                if (isChange && !isDead && !GameManager.instance.isGoalShow && !GameManager.instance.isPauseShow)
                {
                    Color c = sprite.color;
                    sprite.color = new Color(c.r, c.g, c.b, c.a == 1f ? 0f : 1f);
                    isChange = false;
                }
            }
            else if (touch.position.x >= Screen.width / 2 && touch.phase == TouchPhase.Began && !isDead && rb.velocity.y == 0)
            {
                rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            }

            if (touch.phase == TouchPhase.Ended)
            {
                isChange = true;
            }
        }
        alphaEqualsOne = sprite.color.a == 1f;

        if (!isDead && transform.position.y < deadHeight)
        {
            isDead = true;
            rb.velocity = new Vector2(0, rb.velocity.y);
            StartCoroutine(FindObjectOfType<CameraShaker>().Shake());
            StartCoroutine(DeadAnim());
        }
    }

    IEnumerator DeadAnim()
    {
        yield return new WaitForSeconds(deadAnimTime);
        isAnimDone = true;
    }
}
