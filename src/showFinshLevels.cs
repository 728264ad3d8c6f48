using UnityEngine;

public class showFinshLevels : MonoBehaviour
{
    public GameObject[] levels;
    // Start is called before the first frame update
    void Start()
    {
        // Shows one entry per completed level. For example, 3 activates levels[0] to levels[2], so
        // the array needs that many entries.
        int i = PlayerPrefs.GetInt("finshLevel");

        for (int a = 0; a < i; a++)
        {
            levels[a].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }



}
