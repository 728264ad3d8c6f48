/*
 * Builds a fixed level on Awake. After shuffling grids, it lays roomsNum rooms along x from zero,
 * puts a link piece before every even-indexed one, and ends with a link piece whose Goal child is
 * shown.
 */
using UnityEngine;

public class MapGenerator : MonoBehaviour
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
    public GameObject linkRoom;
    private Vector3 nowPosition;

    private void Awake()
    {
        RoomRandomGenerate();
    }



    //随机创room
    public void RoomRandomGenerate()
    {
        nowPosition = zero.position;

        Shuffle(grids);

        for (int i = 0; i < roomsNum; i++)
        {
            // Cycles through the first seven shuffled prefabs, so grids needs min(7, roomsNum)
            // entries. Example: roomsNum 5 places link, room0, room1, link, room2, room3, link,
            // room4, then the end link.
            int n = i % 7;
            if (n % 2 == 0) {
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

    void Shuffle<T>(T[] array)
    {
        int n = array.Length;
        for (int i = 0; i < n; i++)
        {
            // This is a Fisher–Yates shuffle: the integer Range excludes its maximum, so r falls
            // in i..n-1 and every ordering is equally likely.
            int r = i + Random.Range(0, n - i);
            T t = array[r];
            array[r] = array[i];
            array[i] = t;
        }
    }


}
