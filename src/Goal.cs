/*
 * When a player enters the trigger, it slows the player to speed 0.1 and raises the saved
 * finshLevel to this scene's build index. It then shows the level-complete panel and sets
 * isGoalShow, so the pause and death screens stay closed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Goal : MonoBehaviour
{
  
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<PlayerMovement>().speed = 0.1f;

            Debug.Log(SceneManager.GetActiveScene().buildIndex);
            Debug.Log(SceneManager.sceneCount - 1);
            if (PlayerPrefs.GetInt("finshLevel") < SceneManager.GetActiveScene().buildIndex){
                PlayerPrefs.SetInt("finshLevel", SceneManager.GetActiveScene().buildIndex);
            }

            UIManager.instance.LevelComplete.SetActive(true);
            GameManager.instance.isGoalShow = true;
        }
    }
}
