/*
 * Applies the same red/blue switch as BLUE to a whole tilemap. Each physics step it reads
 * UIManager.isRed, then either disables the TilemapCollider2D and fades the tiles to 40% alpha, or
 * re-enables the collider and restores full alpha.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class BLUEforTileMap : MonoBehaviour
{

    private TilemapRenderer tilemapRenderer;
    private TilemapCollider2D coll;
    private Tilemap tilemap;


    private void Start()
    {
        tilemap = GetComponent<Tilemap>();
        tilemapRenderer = GetComponent<TilemapRenderer>();
        coll = GetComponent<TilemapCollider2D>();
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
            Color c = new Color(tilemapRenderer.material.color.r, tilemapRenderer.material.color.g, tilemapRenderer.material.color.b, 0.4f);
            // The colour is set on the Tilemap, which tints every tile, while RGB is read from the
            // renderer's material.
            tilemap.color = c;
        }
        else
        {
            coll.enabled = true;
            Color c = new Color(tilemapRenderer.material.color.r, tilemapRenderer.material.color.g, tilemapRenderer.material.color.b, 1f);
            tilemap.color = c;
        }

    }

}
