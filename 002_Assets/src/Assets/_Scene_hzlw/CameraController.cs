/*
 * Switches the main and UI cameras between view setups for different panels, reached through a
 * static instance set in Awake. Callers must wait until this component has awoken, and the last
 * awakened copy wins. Each method adjusts the view through ExMethod.SetViewArea and sets depth
 * order, where the camera with higher depth draws over the other. The character panel methods also
 * set the projection and position.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	

    public static CameraController m_pIns = null;

	public Camera MainCamera;
	public Camera UICamera;

    private void Awake()
    {
        m_pIns = this;
    }


    /// <summary>
    /// 改变相机参数调整角色大小
    /// </summary>
    public void MainPanelRoleSetCamera()
    {
        
        ExMethod.SetViewArea(MainCamera,0.3f,60);
        MainCamera.depth = 0;
        UICamera.depth = 1;
    }
    /// <summary>
    /// 改变相机参数
    /// </summary>
    public void MainPanelRoleResetCamera()
    {
        ExMethod.SetViewArea(MainCamera, -3f, 12);
        MainCamera.depth = 1;
        UICamera.depth = 0;
    }


    public void CharacterPanelRoleSetCamera()
    {
        
        MainCamera.orthographic = true;
        ExMethod.SetViewArea(MainCamera, -3f, 12);
        UICamera.depth = 0;
        var local = this.MainCamera.transform.localPosition;
        local = new Vector3(-44.7f, 0.072f, -3);
        MainCamera.transform.localPosition = local;
    }


    public void CharacterPanelUpgadeSetCamera()
    {

        MainCamera.orthographic = true;
        ExMethod.SetViewArea(MainCamera, -3f, 12);
        UICamera.depth = 0;
        var local = this.MainCamera.transform.localPosition;
        // Only z differs from the role view: the upgrade view sits at -9 instead of -3, with the
        // same x of -44.7.
        local = new Vector3(-44.7f, 0.072f, -9);
        MainCamera.transform.localPosition = local;
    }



    /// <summary>
    /// Moves x back to 0 and z to -3 only; projection and depths stay as the last set call left
    /// them.
    /// </summary>
    public void CharacterPanelRoleResetCamera()
    {
        var local = this.MainCamera.transform.localPosition;
        local = new Vector3(0, 0.072f, -3);
        MainCamera.transform.localPosition = local;
    }

	
}
