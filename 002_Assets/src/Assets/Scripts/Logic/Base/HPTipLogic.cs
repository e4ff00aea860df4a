/*
 * Shows floating HP gain and loss markers at a point in the game world. SetWorldTrans stores the
 * point. ShowAdd and ShowReduce project it through the main camera to the screen and then into the
 * UI camera's world space, move the marker there, and restart it. The first access to m_pIns
 * builds the instance, whose Reset pulls both markers from MainPanelLogic and hides them.
 */
using UnityEngine;

public class HPTipManager
{
    #region Singleton
    private static readonly object lockHelper = new object();
    private static HPTipManager _pIns = null;
    private HPTipManager()
    {
        Reset();
    }
    /// <summary>
    /// Double-checked locking: the lock is taken only while the instance is still null, and the
    /// second check stops two threads from each creating one.
    /// </summary>
    public static HPTipManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new HPTipManager();
                    }
                }
            }
            return _pIns;
        }
    }
    #endregion Singleton

    /// <summary>
    /// Stores a copy of the position, so later movement of the transform is not followed.
    /// </summary>
    private Vector3 WorldPos;
    public void SetWorldTrans(Transform _trans)
    {
        WorldPos = _trans.position;
    }
    public void SetWorldTrans(Vector3 pos)
    {
        WorldPos = pos;
    }


    #region Reset
    public void Reset()
    {
        HPAddObj.SetActive(false);
        HPReduceObj.SetActive(false);
    }
    #endregion
    #region HP Reduce
    private GameObject hpReduceObj = null;
    private GameObject HPReduceObj
    {
        get
        {
            if (null == hpReduceObj)
            {
                hpReduceObj = MainPanelLogic.m_pIns.HPReduceObj;
            }
            return hpReduceObj;
        }
    }
    private GameObject hpAddObj = null;
    private GameObject HPAddObj
    {
        get
        {
            if (null == hpAddObj)
            {
                hpAddObj = MainPanelLogic.m_pIns.HPAddObj;
            }
            return hpAddObj;
        }
    }
    public void ShowAdd()
    {
        Vector3 worldPos = Camera.main.WorldToScreenPoint(WorldPos);
        // Depth is dropped before the screen point is converted into UI space.
        worldPos.z = 0f;
        Vector3 tempPos = UICamera.currentCamera.ScreenToWorldPoint(worldPos);
        HPAddObj.transform.position = tempPos;
        // Turning the marker off and then on again restarts its display even if it is already
        // showing.
        HPAddObj.SetActive(false);
        HPAddObj.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("AddBlood", false);
    }
    public void ShowReduce()
    {
        Vector3 worldPos = Camera.main.WorldToScreenPoint(WorldPos);
        worldPos.z = 0f;
        Vector3 tempPos = UICamera.currentCamera.ScreenToWorldPoint(worldPos);
        // The two-argument Vector3 constructor sets z to 0 for the loss marker.
        HPReduceObj.transform.position = new Vector3(tempPos.x, tempPos.y);

        HPReduceObj.SetActive(false);
        HPReduceObj.SetActive(true);
    }
    #endregion
}
