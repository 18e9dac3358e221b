/*
 * Once at Awake, widens the camera's field of view on screens narrower than a 1.775 aspect ratio.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MyCameraAdapter : MonoBehaviour
{
    public Camera camera;

    void Awake()
    {
        AdaptCamera();
    }

    /// <summary>
    /// 适配摄像机
    /// </summary>
    public void AdaptCamera()
    {
        float rate = Screen.width * 1.0f / Screen.height;
        float rateWideScreen = 1.775f;

        if (rateWideScreen > rate)
        {
            if (camera == null)
            {
                camera = GetComponent<Camera>();
            }
            // At 4:3 (rate 1.333), a 60 degree view grows by 60 * 0.442 to about 86.5.
            camera.fieldOfView = camera.fieldOfView + camera.fieldOfView * (rateWideScreen - rate);
        }
    }

    public void OnDestroy()
    {
        camera = null;
    }
}
