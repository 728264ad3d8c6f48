/*
 * Plays background music from one object that survives scene loads. Start plays audios[0] once,
 * and Update then starts audios[1] on loop whenever the AudioSource is not playing. Awake keeps
 * the first instance and destroys later copies, so the music carries on across scenes instead of
 * restarting.
 */
using UnityEngine;

/// <summary>
/// 音乐管理器，挂载于此对象上
/// 有其他音乐需求亦可在此脚本添加检测方案
/// </summary>
public class BGMManager : MonoBehaviour
{
    static private BGMManager _instance;
    public AudioClip[] audios;


    /// <summary>
    /// Searches the scene when Awake has not yet registered an instance.
    /// </summary>
    static public BGMManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BGMManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }

    }

    private void Start()
    {
            GetComponent<AudioSource>().clip = audios[0];
            GetComponent<AudioSource>().loop =false;
            GetComponent<AudioSource>().Play();
    }

    void Awake()
    {
        //DontDestroy 这个脚本
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }

    private void Update()
    {
        // audios[0] is not looped, so isPlaying turns false when it ends and the looping audios[1]
        // takes over; at least two clips are needed.
        if (!GetComponent<AudioSource>().isPlaying) {
            GetComponent<AudioSource>().clip = audios[1];
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
    }

}
