/*
 * Builds an endless course in segments of three link pieces, each followed by a random room,
 * advancing nowPosition 30 units per link and 50 per room. Awake builds the first segment, and
 * FixedUpdate adds one whenever the player nears nowPosition, destroying the segment two back. It
 * also turns survival time into a metre score and saves the best score to PlayerPrefs once the
 * death animation is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatEndlessMap : MonoBehaviour
{

    public Transform zero;
    public int roomsNum = 5;
    //生成房间数量
    private float roomlen = 50;
    //地图长度
    private float linklen = 30;
    //连接地图的长度
    public GameObject[] grids;
    //地图块
    public GameObject[] willDestory;
    //will销毁的地图块
    public GameObject[] currentDestory;
    //当前销毁的地图块
    public GameObject linkRoom;
    private bool isFirst = false;
    public Vector3 nowPosition;
    public Text distance;
    //显示距离
    public Text showFarthestDistance;
    //显示距离记录
    public float startTime = 0f;
    public int score;
    public Transform player;
    // 玩家
    public PlayerMovement PlayerMovement;

    void Awake()
    {
        startTime = 0f;
        isFirst = false;
        nowPosition = zero.position;

        creat();

        showFarthestDistance.text = "最远距离: " + PlayerPrefs.GetInt("farthestDistance") + "m";

    }



    void FixedUpdate()
    {

        //玩家没GG,就计时
        if (!PlayerMovement.isAnimDone)
        {
            startTime += Time.fixedDeltaTime;
        }
        // Score is seconds survived times 5.21, truncated: 10 s gives 52.1, which is shown as 52m.
        score = (int)(startTime * 5.21);
        distance.text = score + "m";

        //在第一个连接点到达就调用
        if (player.position.x > nowPosition.x - 100)
        {
            // currentDestory is filled only from the second creat call on, so the first trigger
            // destroys nothing. Later triggers leave only the current and newest segments.
            if (currentDestory[1] != null)
            {
                destoryOLD();
            }
            creat();
        }



        //记录最远距离
        if (PlayerMovement.isAnimDone)
        {
            if (score > PlayerPrefs.GetInt("farthestDistance"))
            {
                PlayerPrefs.SetInt("farthestDistance", score);
            }
        }

    }



    public void RoomRandomGenerate()
    {
        for (int i = 0; i < roomsNum; i++)
        {
            int n = i % 7;
            if (n % 2 == 0)
            {
                GameObject grid0 = Instantiate(linkRoom, nowPosition, Quaternion.identity);
                grid0.transform.parent = this.transform;
                nowPosition += new Vector3(linklen, 0, 0);
                grid0.SetActive(true);
            }
            //实例化停止的块
            GameObject grid = Instantiate(grids[n], nowPosition, Quaternion.identity);
            grid.transform.parent = this.transform;
            nowPosition += new Vector3(roomlen, 0, 0);
            grid.SetActive(true);
        }
        //终点
        GameObject endRoom = Instantiate(linkRoom, nowPosition, Quaternion.identity);
        endRoom.transform.parent = this.transform;
        nowPosition += new Vector3(linklen, 0, 0);
        endRoom.SetActive(true);
        endRoom.transform.Find("Goal").gameObject.SetActive(true);
    }

    //初始化地图
    void creat()
    {
        // Copies the last segment's six pieces to currentDestory before willDestory is
        // overwritten, so the next trigger can remove them.
        if (isFirst)
        {
            for (int i = 0; i < 6; i++)
            {
                currentDestory[i] = willDestory[i];
            }
        }
        GameObject[] objs = new GameObject[3];
        for (int i = 0; i < objs.Length; i++)
        {
            // Rooms may repeat, and indices 0–27 require at least 28 prefabs in grids.
            objs[i] = grids[Random.Range(0, 28)];
        }
        for (int i = 0; i < objs.Length; i++)
        {
            GameObject grid0 = Instantiate(linkRoom, nowPosition, Quaternion.identity);
            grid0.transform.parent = this.transform;
            nowPosition += new Vector3(linklen, 0, 0);
            grid0.SetActive(true);
            // Slots 0–2 take the rooms and slots 3–5 the link pieces, so both arrays need at least
            // six entries.
            willDestory[i + 3] = grid0;

            GameObject grid = Instantiate(objs[i], nowPosition, Quaternion.identity);
            grid.transform.parent = this.transform;
            nowPosition += new Vector3(roomlen, 0, 0);
            grid.SetActive(true);
            willDestory[i] = grid;

        }
        if (!isFirst)
        {
            isFirst = true;
        }

    }

    //销毁地图
    void destoryOLD()
    {
        for (int i = 0; i < 6; i++)
        {
            Destroy(currentDestory[i]);
        }
    }
}
