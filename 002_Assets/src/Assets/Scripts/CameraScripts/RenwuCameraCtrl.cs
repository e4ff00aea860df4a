/*
 * Sets the main camera's orthographic size from screen aspect on enable, e.g. 1080x1920 gives
 * 4·0.6/0.5625 ≈ 4.27, and stores it statically.
 */
using UnityEngine;





public class RenwuCameraCtrl : MonoBehaviour
{
    private Camera cameraRenwu;

    public static float cameraSize;

    public RenwuCameraCtrl()
    {
    }

    private void OnEnable()
    {
        Debug.Log("适配");
        cameraRenwu = Camera.main;
        float baseWidth = 0.6f;
        float ration = (float)Screen.width / Screen.height;
        cameraSize = 4f * baseWidth / ration;
        cameraRenwu.orthographicSize = cameraSize;
    }

}
