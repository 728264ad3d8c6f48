/*
 * Sizes this UI element to the screen's pixel size on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageProcess : MonoBehaviour
{
    void Awake()
    {
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);

    }
}
