using UnityEngine;
using UnityEngine.Tilemaps;

public class BLUEforTileMap : MonoBehaviour
{

    private TilemapRenderer _t;
    private TilemapCollider2D _coll;
    private Tilemap sprite;


    private void Start()
    {
        sprite = GetComponent<Tilemap>();
        _t = GetComponent<TilemapRenderer>();
        _coll = GetComponent<TilemapCollider2D>();
    }

    private void Update()
    {
        
    }

    private void FixedUpdate()
    {
        switchColor();

    }


    /// <summary>
    /// Tilemap form of the same switch. It turns off the TilemapCollider2D in the red world and
    /// tints the whole Tilemap with the renderer material's RGB at 0.4 alpha.
    /// </summary>
    void switchColor()
    {
        if (UIManager.isRed)
        {
            _coll.enabled = false;
            Color c = new Color(_t.material.color.r, _t.material.color.g, _t.material.color.b, 0.4f);
            sprite.color = c;
        }
        else
        {
            _coll.enabled = true;
            Color c = new Color(_t.material.color.r, _t.material.color.g, _t.material.color.b, 1f);
            sprite.color = c;
        }

    }

}
