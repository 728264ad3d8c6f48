/*
 * Provides menu button handlers that load scenes by build index, by the name "endless1", or from
 * saved progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuManager : MonoBehaviour
{

    public void Awake()
    {
       
    }
    private void Start()
    {
    }



    private void Update()
    {
    }

    public void NewGameForEndless()
    {
        SceneManager.LoadScene("endless1");
    }
    public void Level0()
    {
        // Index 0 is also the scene that GameManager.MainMenu returns to.
        SceneManager.LoadScene(0);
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
    public void Level6()
    {
        SceneManager.LoadScene(6);
    }
    public void Level7()
    {
        SceneManager.LoadScene(7);
    }
    public void Level8()
    {
        SceneManager.LoadScene(8);
    }
    public void Level9()
    {
        SceneManager.LoadScene(9);
    }
    public void NextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void continueGame()
    {
        // Below 8, this loads the level after the highest one finished; at 8 or above it loads the
        // finshLevel scene itself. Example: with nothing saved, GetInt returns 0 and scene 1
        // loads; with finshLevel 8, scene 8 loads again.
        if (PlayerPrefs.GetInt("finshLevel") < 8)
        {
            SceneManager.LoadScene(PlayerPrefs.GetInt("finshLevel") + 1);
        }
        else {

            SceneManager.LoadScene(PlayerPrefs.GetInt("finshLevel"));
        }

    }
}
