/*
 * Finish deactivates this object so it stays hidden until reactivated.
 */
using UnityEngine;

public class ColorChangeFX : MonoBehaviour
{

    public void Finish()
    {
        gameObject.SetActive(false);
    }
}
