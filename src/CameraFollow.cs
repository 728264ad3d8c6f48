/*
 * Follows the target smoothly on x every frame, but moves on y only after the target strays more
 * than followFactor units from the remembered height.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;
    public Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.125f;
    public float followFactor = 8f;
    private float cameraY;


    private void Awake()
    {
        Application.targetFrameRate = 60;
        cameraY = target.transform.position.y;
    }

    private void LateUpdate()
    {
        // Example: with followFactor 8 and cameraY 0, a jump to y 5 keeps cameraY at 0, while a
        // fall to y -9 snaps it to -9.
        if (Mathf.Abs(cameraY - target.transform.position.y) > followFactor) {
            cameraY = target.transform.position.y;
        }
        Vector3 pos = new Vector3(target.transform.position.x,cameraY,target.transform.position.z) + offset;
        Vector3 smoothPos =
          Vector3.SmoothDamp(transform.position, pos, ref velocity, smoothTime);

        transform.position = smoothPos;
    }
}
