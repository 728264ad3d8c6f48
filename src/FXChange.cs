/*
 * Handles the colour-switch touch. A touch in the lower 60% of the screen's left half plays the
 * blue or red effect at the inner character, alternating each time, unless the character is dead
 * or the goal or pause menu is showing. isChange allows one switch per touch and is reset when the
 * touch ends.
 */
using UnityEngine;

public class FXChange : MonoBehaviour
{
    public GameObject charaIn;
    //内玩家
    public GameObject charaOut;
    //外玩家
    public float speed = 10f; //变速
    private bool isInner;
    private bool isChange = true;

    public GameObject turnBlueFX;

    public GameObject turnRedFX;

    private void Start()
    {
        isInner = true;
    }



    private void Update()
    {
        if (Input.touchCount > 0)
        {
            // Screen coordinates start at the bottom-left, so this tests the left half below 60%
            // of the height.
            if (Input.GetTouch(0).position.x < Screen.width / 2 &&
                 Input.GetTouch(0).position.y < Screen.height * 0.6f)
            {
                if (isChange && !charaIn.GetComponent<PlayerMovement>().isDead&& !GameManager.instance.isGoalShow && !GameManager.instance.isPauseShow)
                {
                    if (isInner)
                    {
                        SetFX(turnBlueFX, Vector3.zero);
                    }
                    else {
                        SetFX(turnRedFX, Vector3.zero);
                    }
                    isInner = !isInner;
                    isChange = false;
                }
            }


            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                isChange = true;

            }
        }
 

    }

    void SetFX(GameObject fx, Vector3 offset)
    {

        fx.SetActive(true);
        fx.transform.position = charaIn.transform.position + offset;

    }

  
}
