/*
 * Shows a pay box's name and gem price from BoxContentManager, and on check opens the box pop with
 * the current level progress.
 */
using UnityEngine;

public class PayBoxView : MonoBehaviour
{
    [SerializeField]
    protected BOX_TYPE CurBoxType;
    [SerializeField]
    protected UILabel BoxNameTxt;
    [SerializeField]
    protected UILabel BoxCostTxt;

    protected PayBox _boxInfo;
    /// <summary>
    /// Fetched once per instance for CurBoxType; later changes to CurBoxType do not refresh it.
    /// </summary>
    protected PayBox boxInfo
    {
        get
        {
            if (_boxInfo == null)
            {
                _boxInfo = Singleton<BoxContentManager>.Instance.GetPayBoxInfo(CurBoxType);
            }
            return _boxInfo;
        }
    }

    public virtual void Init()
    {
        ExMethod.SetText(BoxNameTxt, boxInfo.BoxNameShow);
        ExMethod.SetText(BoxCostTxt, "x" + boxInfo.BoxGemPrice + "购买");
    }

    public virtual void Invoke_CheckPayBox()
    {
        // 需要检查此package的内容，并刷新当前玩家数据
        PopPackageLogic.m_pIns.ShowCheckPayBoxPop(CurBoxType, (int)Singleton<LevelRunningInfoManager>.Instance.LevelProgress, boxInfo);
    }
}
