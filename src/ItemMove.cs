/*
 * Keeps the Animator off until a player enters this trigger, then enables it and plays "itemMove",
 * so the item stays still until reached.
 */
using UnityEngine;

public class ItemMove : MonoBehaviour
{
    public Transform item;
    public Transform pointA;
    public Transform pointB;
    public Transform Player;
    private Animator anim;


    private void Start()
    {
        anim=GetComponent<Animator>();
        anim.enabled=false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        Debug.Log(collision.gameObject.name);
        if (collision.CompareTag("Player"))
        {
            anim.enabled = true;
            anim.Play("itemMove");

        }
    }




}
