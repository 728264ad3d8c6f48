/*
 * copyGroup copies the text of the group label to the system clipboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class copyText : MonoBehaviour
{
    public Text group;
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void copyGroup()
    {
        GUIUtility.systemCopyBuffer = group.text;
    }
}
