/*
 * Scrolls this object left by moveSpeed world units per second, independent of frame rate.
 */
using UnityEngine;

public class BackgroundMove : MonoBehaviour
{
    public float moveSpeed = 0.01f;

    private void Start()
    {
    }


    private void Update()
    {
        transform.position = transform.position + new Vector3(-moveSpeed * Time.deltaTime, 0, 0);
    }
}
