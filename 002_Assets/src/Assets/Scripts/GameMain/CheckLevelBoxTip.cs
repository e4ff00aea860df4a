/*
 * Shows a level box's name, reward ranges, unlock time and gem cost, and lets the player start its
 * timer or open it at once for gems. Show sets curBox, which both buttons act on and which Update
 * uses to refresh the cost each frame; opening or closing the box clears it. When timing slots are
 * full or gems are short, a flag is set on PayManager or PopPackageLogic and the tip stays open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 关卡宝箱弹窗：未计时的宝箱可开始计时（同时计时数受 VIP 等级限制），计时中的可花宝石立即打开
public class CheckLevelBoxTip : MonoBehaviour
{
    [SerializeField]
    private UILabel boxNameTxt;
    [SerializeField]
    private UILabel contentTxt;
    [SerializeField]
    private UILabel unlockTimeTxt;
    [SerializeField]
    private UILabel openGemTxt;
    [SerializeField]
    private GameObject startTimingBtn;

    private BoxPanelLogic boxPanelLogic;
    private LevelBoxColumnView curBox;

    public void Init(BoxPanelLogic _boxPanelLogic)
    {
        boxPanelLogic = _boxPanelLogic;
    }

    public void Show(LevelBoxColumnView _box)
    {
        curBox = _box;
        BoxData data = _box.Data;
        TreatureBox boxInfo = Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetTreatureBox(data);
        bool locked = data.CurState == BOX_STATE_TYPE.LOCK;

        boxNameTxt.SetText(boxInfo.BoxName);
        string content = string.Empty;
        foreach (KeyValuePair<ChipType, string> pair in data.RewardsRangeMap)
        {
            content += pair.Key.GetDesc() + "x" + pair.Value + "\n";
        }
        contentTxt.SetText(content.TrimEnd('\n'));
        // BoxUnlockTime is in minutes, so 90 becomes a span of 1 h 30 min. It is shown only for
        // locked boxes.
        unlockTimeTxt.SetText(locked ? ExMethod.GetTimeStr(new TimeSpan(boxInfo.BoxUnlockTime * TimeSpan.TicksPerMinute), 2, true) : string.Empty);
        startTimingBtn.SetActive(locked);
        openGemTxt.SetText(_box.GetGeemsNeed4UnlockImmediate());
        gameObject.SetActive(true);

        if (locked)
        {
            Singleton<UpgradeTutorial>.Instance.UnlockBoxTipTutorial();
        }
        else
        {
            Singleton<UpgradeTutorial>.Instance.ForceUnlockBoxNowTutorial();
        }
    }

    void Update()
    {
        // Re-reads the cost on every frame while a box is shown.
        if (curBox != null && curBox.Data != null)
        {
            openGemTxt.SetText(curBox.GetGeemsNeed4UnlockImmediate());
        }
    }

    public void Invoke_StartTimingBtn()
    {
        // Only a locked box can start timing.
        if (curBox == null || curBox.Data == null || curBox.Data.CurState != BOX_STATE_TYPE.LOCK)
        {
            return;
        }
        // 同时计时的宝箱数 = VIP 等级 + 1，满了先升级 VIP，到账后自动开始计时
        if (Singleton<BoxInfoManager>.Instance.BoxRunningInfo.GetTimingBoxNum() > Singleton<VipRunningData>.Instance.CurVipLevel)
        {
            // At the maximum VIP level nothing happens. Otherwise the VIP purchase opens with the
            // auto-start flag set. Example: at VIP 0 with one box timing, 1 > 0, so a second box
            // is refused.
            if (!Singleton<VipRunningData>.Instance.IsMaxVipLevel)
            {
                PayManager.m_pIns.NeedAutoUnlockBox = true;
                PopPackageLogic.m_pIns.Invoke_ButtomVipTipBuy();
            }
            return;
        }
        gameObject.SetActive(false);
        curBox.BeginTick();
        SoundController.m_pIns.PlaySoundByName("Button", false);
        Singleton<UpgradeTutorial>.Instance.StartTimingTutorial(curBox);
    }

    public void Invoke_OpenImmediately()
    {
        if (curBox == null || curBox.Data == null)
        {
            return;
        }
        int gemNeed = curBox.GetGeemsNeed4UnlockImmediate();
        // When gems are short, only the flag is set and the tip stays open.
        if (!ExMethod.IsGemEnough(GameRunningData.m_pIns.CurrencyInfoMap, gemNeed))
        {
            // 买到宝石后自动打开
            PopPackageLogic.m_pIns.ToOpenLevelBox = true;
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            DialogManager.m_pIns.ResetForceClick();
        }
        // Gems are taken before the box is unlocked.
        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(gemNeed);
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
        // A timing box is unlocked early; a locked box is marked finished through TimeOver.
        if (curBox.Data.CurState == BOX_STATE_TYPE.TIMING)
        {
            curBox.UnlockRightNow();
        }
        else
        {
            curBox.Data.TimeOver();
        }

        // Returns to the level choice panel if that is current, otherwise to the character panel.
        PANEL_NAME backPanel = UILogic.m_pIns.CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL ? PANEL_NAME.CHOICELEVEL_PANEL : PANEL_NAME.CHARACTER_PANEL;
        UILogic.m_pIns.BringIn(PANEL_NAME.OPENBOX_PANEL);
        UILogic.m_pIns.PushPanel(backPanel);
        // Reads curBox.Data before DeleteBox. curBox is then cleared so Update stops refreshing.
        OpenBoxPanelLogic.m_pIns.InitShow(curBox.Data.BoxContentMap, curBox.Data.CurBoxType, false);
        curBox.DeleteBox();
        curBox = null;
    }

    public void Invoke_Close()
    {
        gameObject.SetActive(false);
        // Clearing curBox stops the per-frame cost refresh.
        curBox = null;
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
