/*
 * Each physics step, reads UIManager.isRed: while it is true the sprite loses its collider and
 * fades to 40% alpha, otherwise it is solid and opaque.
 */
using UnityEngine;

public class BLUE : MonoBehaviour
{

    private SpriteRenderer sprite;
    private Collider2D coll;

    private void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        coll = GetComponent<Collider2D>();

    }

    private void Update()
    {
        
    }


    private void FixedUpdate()
    {
        switchColor();

    }


    void switchColor()
    {
        if (UIManager.isRed)
        {
            coll.enabled = false;
            // Keeps the material's RGB and changes only the sprite's alpha, so both states share
            // one tint.
            Color c = new Color(sprite.material.color.r, sprite.material.color.g, sprite.material.color.b, 0.4f);
            sprite.color = c;
        }
        else
        {
            coll.enabled = true;
            Color c = new Color(sprite.material.color.r, sprite.material.color.g, sprite.material.color.b, 1f);
            sprite.color = c;
        }

    }
}
