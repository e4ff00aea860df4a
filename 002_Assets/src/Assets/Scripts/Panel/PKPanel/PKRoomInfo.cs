/*
 * One room entry on the PK entrance panel. Init shows the entry fee, or a free badge for model 1
 * on its first daily entry, shows the VIP free count, and picks a theme that is stored under
 * "ModelID" plus the model ID so it survives later Inits. The normal and VIP enter handlers either
 * open the tree view panel after a free, paid or VIP entry, or send the player to the VIP panel.
 * SetPKData then copies the model and theme into PKRunningLogic and into PKLogic's progress object
 * and plays a sound for the model.
 */
using UnityEngine;


public class PKRoomInfo : MonoBehaviour
{
    public UISprite ChampionAwardTex;
    public UISprite EntryFeeTex;
    public UILabel EntryFeeTxt;
    public GameObject FirstFree;
    [HideInInspector]
    public UISprite ThemeIcon;
    public UISprite[] UnlockDarkenTex;
    public GameObject NormalBtn;
    public GameObject VIPBtn;
    public CURRENCY_TYPE cType;
    

    public int CurModelID
    {
        get;
        private set;
    }

    public int CurThemeID
    {
        get;
        private set;
    }
    public bool IsLock
    {
        get;
        private set;
    }

    private int NeedCurrency;

    public UILabel vipPkFreeTimes_Text;

   
    public void Init(int _modelID)
    {
        PKModel tPKM = PKLogic.m_pIns.GetModelInfo(_modelID);
        CurModelID = tPKM.ID;
        //根据不同的Model，设置图片和左边的博士乐
        if (CurModelID == 1 && GamePlayerPrefsData.Instance.TodayFirstEntryPKRoom1 == 1)
        {
            // Model 1 with the daily flag at 1 is free, so the fee sprite and label are hidden
            // instead of filled in.
            FirstFree.SetActive(true);
            EntryFeeTex.gameObject.SetActive(false);
            EntryFeeTxt.gameObject.SetActive(false);
        }
        else
        {
            EntryFeeTex.spriteName = getEntryFeeTexName(tPKM.EntryFee.CurrencyType);
            EntryFeeTxt.SetText(tPKM.EntryFee.CurrencyValue.ToString());
        }
        vipPkFreeTimes_Text.SetText(Singleton<VipRunningData>.Instance.GetcurRoomCount(CurModelID));

        // A stored theme is reused, otherwise a random one is taken; RndThemeID runs in both cases
        // because it is the default argument. Writing the value back keeps the theme until
        // CloseThisModel or RefreshThemeID changes it.
        CurThemeID = LocalInfoLogic.m_pIns.GetInt("ModelID" + CurModelID, tPKM.RndThemeID());
        LocalInfoLogic.m_pIns.SetInt("ModelID" + CurModelID, CurThemeID);

        // updateBtnShow is called only here, so the VIP and normal buttons change only when Init
        // runs.
        updateBtnShow();
    }

 

    private string getNPCIconName(PKNPCType _npcType)
    {
        return IconTool.GetRoleIconName(_npcType, string.Empty);
    }

    private string getEntryFeeTexName(CURRENCY_TYPE _type)
    {
        return IconTool.GetIconName(_type);
    }

    private string getChampionAwardTexName(string _sa)
    {
        return _sa;
    }


    /// <summary>
    /// 关闭这个场次(开启第一伦后游戏中使用)
    /// </summary>
    public void CloseThisModel()
    {
        // Deleting the key makes the next Init pick a new random theme.
        LocalInfoLogic.m_pIns.DeleteKey("ModelID" + CurModelID);
    }

    public void SetPKData(bool _isContinue = true)
    {
        PKModel tModel = PKLogic.m_pIns.GetModelInfo(CurModelID);
        PKRunningLogic.m_pIns.CurModelID = CurModelID;
        PKLogic.m_pIns.PKProgressInfoObj.CurModelID = CurModelID;
        PKLogic.m_pIns.NPCReset(true);
        RoleControl.m_pIns.PKGameSet();
        // A fresh start or a turn change draws a new theme; the flag is cleared so that one change
        // leads to one draw.
        if (!_isContinue || PKLogic.m_pIns.PKProgressInfoObj.TurnIDChange)
        {
            PKLogic.m_pIns.PKProgressInfoObj.TurnIDChange = false;
            RefreshThemeID();
        }
        PKRunningLogic.m_pIns.ThemeID = CurThemeID;
        PKLogic.m_pIns.PKProgressInfoObj.CurThemeID = CurThemeID;
        PKTreeViewPanelLogic.m_pIns.SetAndInit(this, false);
        ThemeIcon.spriteName = IconTool.GetGoalIconName(CurThemeID, string.Empty);

        // Models 1 to 3 have their own sounds; any other ID plays PK4.
        if (CurModelID == 1)
        {
            SoundController.m_pIns.PlaySoundByName(GameRunningInfo.Instance.CommonSoundData.PK1, false);
        }
        else if(CurModelID ==2)
        {
            SoundController.m_pIns.PlaySoundByName(GameRunningInfo.Instance.CommonSoundData.PK2, false);
        }
        else if(CurModelID ==3)
        {
            SoundController.m_pIns.PlaySoundByName(GameRunningInfo.Instance.CommonSoundData.PK3, false);
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName(GameRunningInfo.Instance.CommonSoundData.PK4, false);
        }
    }
    
    public void RefreshThemeID()
    {
        // Draws from the current turn's theme list, whereas Init draws from the model.
        CurThemeID = PKLogic.m_pIns.GetModelInfo(CurModelID).TurnInfoMap[PKLogic.m_pIns.PKProgressInfoObj.CurTurnID].RndThemeID();
        LocalInfoLogic.m_pIns.SetInt("ModelID" + CurModelID, CurThemeID);

        ThemeIcon.spriteName = IconTool.GetGoalIconName(CurThemeID, string.Empty);
    }

    public void Invoke_EnterThisRoom()
    {
        // While the panel is forced into the lottery, entering does nothing.
        if (PKEntrancePanelLogic.m_pIns.forceIntoLotery) return;

        //其实就是要令第一次免费
        if (CurModelID == 1 && GamePlayerPrefsData.Instance.TodayFirstEntryPKRoom1 == 1)
        {
            // The daily flag is cleared before entering and the fee display comes back for later
            // entries; no fee is charged on this path.
            GamePlayerPrefsData.Instance.SetTodayFirstEntryPKRoom1Value(0);
            FirstFree.SetActive(false);
            EntryFeeTex.gameObject.SetActive(true);
            EntryFeeTxt.gameObject.SetActive(true);
            UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
            SetPKData(false);
        }
        else if (couldPayEntryFee())
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
            SetPKData(false);
        }
    }
    /// <summary>
    /// 支付入场费
    /// </summary>
    private bool couldPayEntryFee()
    {
        CurrencyTypeValuePair tCurPair = PKLogic.m_pIns.GetModelInfo(CurModelID).EntryFee;
        // With too little currency only the Button sound plays and the room is not entered.
        if (ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, tCurPair) == false)
        {
            SoundController.m_pIns.PlaySoundByName("Button", false);
            return false;
        }
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, tCurPair);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
        return true;
    }

    //vip专享赛事
    public void Invoke_vipEnterThisRoon()
    {

        if (PKEntrancePanelLogic.m_pIns.forceIntoLotery) return;

        if (Singleton<VipRunningData>.Instance.CanEnterPKRoomFree(CurModelID))
        {
            // The free count label is refreshed after the free entry check.
            vipPkFreeTimes_Text.SetText(Singleton<VipRunningData>.Instance.GetcurRoomCount(CurModelID));
            UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
            SetPKData(false);
        }
        else
        {
            // During the tutorial this returns before the Button sound plays.
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable) return;

            // Without a free VIP entry, the VIP panel opens instead of the tree view.
            UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
            VipSystemPanelLogic.m_pIns.OnEnter();

        }
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    //检测VIP赛道是否还有次数.
    private void updateBtnShow()
    {
        // Example: a count of 2 shows only the VIP button; a count of 0 shows only the normal one.
        if (Singleton<VipRunningData>.Instance.GetcurRoomCount(CurModelID) > 0)
        {
            VIPBtn.SetActive(true);
            NormalBtn.SetActive(false);
        }
        else
        {
            NormalBtn.SetActive(true);
            VIPBtn.SetActive(false);
        }
    }
}
