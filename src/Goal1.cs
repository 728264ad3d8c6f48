/*
 * Handles the final goal. When the player enters, it zeroes the player's velocity, switches to
 * idle and disables its movement and animation scripts, then shows the level display and Boy. It
 * records progress and prints the campaign death count with a note that endless mode is unlocked.
 * The pause button is hidden, and the return control appears one second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Goal1 : MonoBehaviour
{
    public GameObject Boy;
    public GameObject pauseButton;
    public GameObject keepOn;
    public GameObject showLevel;
    public Text tips;
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {

            showLevel.SetActive(true);

            collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
            collision.gameObject.GetComponent<Animator>().Play("idle");
            collision.gameObject.GetComponent<PlayerMovement>().enabled = false;
            collision.gameObject.GetComponent<PlayerAnimation>().enabled = false;
            Boy.SetActive(true);

            //每次到达终点，若当前关卡大于已完成关卡，则更新
            if (PlayerPrefs.GetInt("finshLevel") < SceneManager.GetActiveScene().buildIndex){
                PlayerPrefs.SetInt("finshLevel", SceneManager.GetActiveScene().buildIndex);
            }


            int deathNumber = PlayerPrefs.GetInt("deathNumber");
            tips.text = "感谢游玩~在闯关模式中，您累计死亡了<color=#FE1CA8>"+deathNumber+"</color>次到达这里\n<color=#00bfff>无尽模式已解锁~</color>";
            pauseButton.SetActive(false);
            StartCoroutine(keepon());

        }
    }

    // 1秒后出示返回按钮
    IEnumerator keepon() {
        yield return new WaitForSeconds(1f);
        keepOn.SetActive(true);

    }
}
