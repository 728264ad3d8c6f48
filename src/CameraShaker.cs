using UnityEngine;
using System.Collections;
/// <summary>
/// Shakes the object this is attached to around the position it had when Shake started, for
/// shakeDuration seconds of scaled time, then puts it back there.
/// </summary>
public class CameraShaker : MonoBehaviour
{

    [SerializeField]
    private float shakeDuration = 0;          //时间
    [SerializeField]
    private float shakeXMagnitude = 0;          //x振幅
    [SerializeField]
    private float shakeYMagnitude = 0;         //y振幅


    /// <summary>
    /// 摄像机震动，调用此IEnumerator
    /// </summary>
    public IEnumerator Shake()
    {
        // Each frame's offset is drawn fresh around this start point, so the shake never drifts
        // further than the magnitudes.
        Vector3 originalPos = this.transform.position;    //记住摄像机原来的位置
        float counter = 0;
        while (counter < shakeDuration)     //抖动时间
        {
            var x = (UnityEngine.Random.Range(-1f, 1f) * shakeXMagnitude + originalPos.x);//位置坐标为原来位置加上一个xy上的偏移量
            var y = (UnityEngine.Random.Range(-1f, 1f) * shakeYMagnitude + originalPos.y);
            this.transform.position = new Vector3(x, y, originalPos.z);   //赋值给摄像机
            // Uses scaled frame time, so the shake stops advancing while Time.timeScale is 0.
            counter += Time.deltaTime;
            yield return null;             //继续运行
        }
        this.transform.position = originalPos;

        if (counter > shakeDuration)       //时间到了，将参数清0
        {
            counter = 0;
        }
    }   
}
