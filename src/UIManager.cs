/*
 * Owns the in-level menus and the shared colour flag. Each frame, Update copies the red player's
 * alphaEqualsOne into the static isRed, which BLUE, BLUEcolor and BLUEforTileMap read each physics
 * step. The menus run as coroutines started by GameManager or buttons; they set GameManager's
 * flags, swap the pause menu sprite and wait in real time so they still run while timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public GameObject PauseMenu;
    public GameObject PausePanel;
    public GameObject deadPanel;
    public GameObject pauseButton;
    public GameObject Btn_Resume;
    public GameObject LevelPanel;
    public GameObject LevelComplete;
    public GameObject StaffPanel;


    /// <summary>
    /// Static so scene objects can read it without a reference; it holds the value from the latest
    /// Update.
    /// </summary>
    public static bool isRed;

    bool isChange = true;
    bool isJumped = true;
    public PlayerMovement red;

    public void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {

        if (red == null)
        {
            red = GameObject.Find("Player/Inner_Female").GetComponent<PlayerMovement>();

        }
    }
    private void Update()
    {
        isRed = red.alphaEqualsOne;

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).position.x < Screen.width / 2 &&
                Input.GetTouch(0).position.y < Screen.height * 0.6f && !GameManager.instance.isGoalShow && !GameManager.instance.isPauseShow)
            {
                if (isChange)
                {

                    isChange = false;
                }

            }


            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                isChange = true;
                isJumped = true;
            }
        }

    }

    public IEnumerator OpenPauseMenu()
    {
        GameManager.instance.isPauseShow = true;
        PauseMenu.SetActive(true);
        PauseMenu.GetComponent<Animator>().enabled = true;
        PauseMenu.GetComponent<Animator>().Play("PauseShow",0,0);

        // Lets the PauseShow animation play for 0.21 s before the panel appears and timeScale 0
        // freezes scaled time and physics.
        yield return new WaitForSecondsRealtime(0.21f);

        PausePanel.SetActive(true);
        Time.timeScale = 0f;
    }
    
    public IEnumerator ClosePauseMenu()
    {
        // Time resumes before PauseClose plays, and the menu object is hidden only after the
        // animation's 0.21 s.
        Time.timeScale = 1;
        GameManager.instance.isPauseShow = false;
        GameManager.instance.isLevelShow = false;
        PauseMenu.GetComponent<Animator>().Play("PauseClose", 0, 0);


        yield return new WaitForSecondsRealtime(0.21f);
        PauseMenu.SetActive(false);
    }

    public IEnumerator OpenLevelMenu()
    {
        PausePanel.SetActive(false);
        // While this is set, GameManager's Escape handling closes the whole pause menu, and
        // ClosePauseMenu or CloseStaffMenu clear it.
        GameManager.instance.isLevelShow = true;
        // Menu_Loading shows for 0.1 s of real time before the target sprite; both are loaded from
        // a Resources folder.
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_Loading");
        yield return new WaitForSecondsRealtime(0.1f);
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_Space");
    }

    public IEnumerator OpenStaffMenu()
    {
        PausePanel.SetActive(false);
        GameManager.instance.isLevelShow = true;
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_Loading");
        yield return new WaitForSecondsRealtime(0.1f);
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_StaffName");
        StaffPanel.SetActive(true);
    }

    public void CloseStaffMenu()
    {
        StaffPanel.SetActive(false);
        GameManager.instance.isLevelShow=false;
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_Space");
        PausePanel.SetActive(true);
    }

    public void Resume()
    {
        StartCoroutine(ClosePauseMenu());
    }

    public void PauseBtn()
    {
        // Uses the same checks as GameManager's Escape path, so the button cannot open the pause
        // menu twice or over a game-over or goal screen.
        if (!GameManager.instance.isPauseShow && !GameManager.instance.gameOver && !GameManager.instance.isGoalShow)
        {
            StartCoroutine(OpenPauseMenu());
        }
    }


    public void StaffBtn()
    {
        StartCoroutine(OpenStaffMenu());
    }

    public void ChooseLevel()
    {
        StartCoroutine(OpenLevelMenu());
    }






    /// <summary>
    /// GameManager calls this every frame while the player is dead, and repeating SetActive with
    /// the same value changes nothing.
    /// </summary>
    public void deadUI()
    {
        pauseButton.SetActive(false);
        deadPanel.SetActive(true);
    }
}
