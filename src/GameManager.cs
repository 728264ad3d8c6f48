/*
 * Runs the in-level flow. Awake registers the static instance, moves every player object to the
 * spawn point and resets the menu flags and time scale. Each frame, Update treats Player[0]'s
 * finished death animation as game over. On game over it disables the resume button, shows the
 * death UI and counts one death per scene load in PlayerPrefs, keeping the endless scene separate.
 * Escape toggles the pause menu, and the other public methods load scenes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject[] Player;

    public Transform zero;

    public static GameManager instance;
    public bool isPauseShow = false;
    public bool isLevelShow = false;
    public bool isGoalShow;
    public bool gameOver = false;
    /// <summary>
    /// Limits the death counter to one increment per scene load, though the game-over branch runs
    /// every frame.
    /// </summary>
    bool isAddDeathNumber = false;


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
        isPauseShow = false;
        isLevelShow = false;
        isAddDeathNumber = false;
        SpawnPlayer();
        // timeScale is global and the pause menu leaves it at 0, so a scene loaded from that menu
        // would otherwise start frozen.
        Time.timeScale = 1;

    }

    private void Start()
    {
    }

    private void Update()
    {
        gameOver = Player[0].GetComponent<PlayerMovement>().isAnimDone;
        if (gameOver)
        {
            UIManager.instance.Btn_Resume.GetComponent<Button>().enabled = false;
        }
        else
        {
            UIManager.instance.Btn_Resume.GetComponent<Button>().enabled = true;
        }

        //玩家死亡时显示,防止覆盖大叔
        if (!isPauseShow && gameOver && !isGoalShow)
        {
            UIManager.instance.deadUI();
            
            Debug.Log(SceneManager.GetActiveScene().name);
            Debug.Log(PlayerPrefs.GetInt("deathNumber"));


            //记录死亡次数
            if (SceneManager.GetActiveScene().name != "endless1")
            {
                if (!isAddDeathNumber)
                {

                    PlayerPrefs.SetInt("deathNumber", PlayerPrefs.GetInt("deathNumber") + 1);
                    isAddDeathNumber = true;
                }
            }
            else if (SceneManager.GetActiveScene().name == "endless1")
            {
                if (!isAddDeathNumber)
                {
                    PlayerPrefs.SetInt("EndLessDeathNumber", PlayerPrefs.GetInt("EndLessDeathNumber") + 1);
                    isAddDeathNumber = true;
                }

            }
        }




        if (Input.GetKeyDown(KeyCode.Escape) && !gameOver &&!isGoalShow)
        {
            Debug.Log("Click");
            // With the pause menu or a submenu already open, Escape closes the pause menu and
            // clears isLevelShow.
            if (!isPauseShow && !isLevelShow)
            {
                StartCoroutine(UIManager.instance.OpenPauseMenu());
            }
            else
            {
                StartCoroutine(UIManager.instance.ClosePauseMenu());
                isLevelShow = false;

            }

        }


    }



    public void SpawnPlayer()
    {
        foreach (var player in Player)
        {
            // Each player starts 0.5 units right of zero and 2.5 units above it.
            player.transform.position = zero.transform.position + new Vector3(0.5f, 2.5f, 0);
        }
    }
    public void NewGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void NewGameForEndless()
    {
        SceneManager.LoadScene("endless1");
    }

    public void Level1()
    {
        SceneManager.LoadScene(1);
    }
    public void Level2()
    {
        SceneManager.LoadScene(2);
    }
    public void Level3()
    {
        SceneManager.LoadScene(3);
    }
    public void Level4()
    {
        SceneManager.LoadScene(4);
    }
    public void Level5()
    {
        SceneManager.LoadScene(5);
    }



    public void NextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public IEnumerator MainMenu()
    {
        // This waits in scaled time, so it does not advance while timeScale is 0; run it with
        // StartCoroutine.
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(0);
    }

}
