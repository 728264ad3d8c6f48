/*
 * Each physics step, hides the sprite at alpha 0 while UIManager.isRed is true and shows it fully
 * opaque otherwise.
 */
using UnityEngine;

public class BLUEcolor : MonoBehaviour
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
            // Alpha 0 makes it invisible while the material's RGB is kept for when it reappears.
            Color c = new Color(sprite.material.color.r, sprite.material.color.g, sprite.material.color.b, 0f);
            sprite.color = c;
        }
        else
        {
            Color c = new Color(sprite.material.color.r, sprite.material.color.g, sprite.material.color.b, 1f);
            sprite.color = c;
        }

    }
}
