/*
 * Fixes the camera at 2:3 aspect; fog is switched off before it renders and on after.
 */
using UnityEngine;


public class CameraUIControl : MonoBehaviour
{

    public CameraUIControl()
    {
    }

    private void Awake()
    {
        gameObject.GetComponent<Camera>().aspect = 2.0f / 3.0f;
    }

    private void OnPreRender()
    {
        RenderSettings.fog = false;
    }

    private void OnPostRender()
    {
        RenderSettings.fog = true;
    }
}
