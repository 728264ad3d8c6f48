/*
 * judegFinsh opens the endless scene only when the saved finshLevel equals 8; otherwise it shows
 * the hint and hides the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class isFinsh : MonoBehaviour
{
    public GameObject hint;
    public GameObject menu;
    private void Start()
    {
      
    }



    private void Update()
    {
    }

    public void judegFinsh() {
        if (PlayerPrefs.GetInt("finshLevel") == 8) {
            SceneManager.LoadScene("endless1");
        }
        else {
            hint.SetActive(true);
            menu.SetActive(false);
        }
    }



}
