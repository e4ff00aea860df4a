/*
 * Keeps a light's rotation in step with the camera's heading, updating it only when the yaw
 * changes.
 */
using UnityEngine;

using debug = UnityEngine.Debug;
/// <summary>
/// 角色的灯光控制器，跟随镜头随转
/// </summary>
public class RoleLightController : MonoBehaviour
{
    [SerializeField]
    private GameObject CameraRoot;
    protected float curYAngle
    {
        set
        {
            // Setting the same yaw again is ignored, so the light is only rotated after the camera
            // turns.
            if (value == this._curYAngle)
            { 
                return;
            }
            this._curYAngle = value;
            SetRoleLightYangle(value);
        } }    
    [SerializeField]
    private float _curYAngle;
    public bool isGaming = true;
    void Update()
    {
        if(isGaming)
        {
            // While isGaming is false, the light keeps its last rotation.
            curYAngle = CameraRoot.transform.eulerAngles.y;
        }
    }
    protected void SetRoleLightYangle(float _Yangle)
    {
        // Pitch and roll are fixed, and yaw follows the camera with a 75° offset. For example, a
        // camera yaw of 10 gives a light yaw of 85.
        transform.rotation = Quaternion.Euler(34, _Yangle+ 75, -44.5f);    
    }
}
