/*
 * One activity banner. Init shows the item's sprite on both the background and the button. Update
 * checks server time every frame and asks the bound ActivityViewManager to hide the banner once it
 * is outside its window. A click opens a game mode, a panel or the item's web page.
 */
using System;
using UnityEngine;

public class ActivityViewItem : ViewItem<ActivityItem>
{
    private ActivityViewManager viewManager;

    [SerializeField]
    private UISprite bgSprite;
    [SerializeField]
    private NGUIButton btnSprite;

    public override void Init(ActivityItem _item)
    {
        base.Init(_item);
        bgSprite.spriteName = item.SpriteName;
        btnSprite.normalSprite = item.SpriteName;
    }

    public virtual void BindManager(ActivityViewManager _manager)
    {
        viewManager = _manager;
    }

    private void Update()
    {
        callUpdate(Singleton<ServerTimeManager>.Instance.CurTime);
    }

    private void callUpdate(DateTime _curTime)
    {
        // The visible window runs from StartTime inclusive to EndTime exclusive, so at exactly
        // EndTime the banner is recycled.
        if (_curTime.CompareTo(item.EndTime) < 0 && _curTime.CompareTo(item.StartTime) >= 0)
        {
            return;
        }

        // Without a bound manager, an expired banner stays visible.
        if (viewManager != null)
        {
            viewManager.Recycle(this);
        }
    }

    public void Invoke_Click()
    {
        // Two sprite names lead to in-game targets; every other item opens its Url with ch and idg
        // query values appended.
        if (item.SpriteName == "AD_Grand Prix")
        {
            // Needs server time to be ticking. Otherwise an error box shows, and the method
            // returns before the button sound.
            if (!Singleton<ServerTimeManager>.Instance.TickEnable)
            {
                PopPackageLogic.m_pIns.OpenCommonBox(PopPackageLogic.m_pIns.CloseCommonPupupBox,
                   null, CKCommon.strEff_Brown + "网络连接请求失败,请网络通畅时重试~[-]",
                    "连接失败", "确定", "取消", 22, NGUIText.Alignment.Automatic, 0x00000000, 4);
                return;
            }
            
            UILogic.m_pIns.PushPanel(PANEL_NAME.ACTIVITYCENTER_PANEL);
            InitPanelLogic.m_pIns.Invoke_EnterFunnyRankModel();
        }
        else if (item.SpriteName == "AD_Qinzi")
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.ACTIVITYCENTER_PANEL);

            QinZiPanelLogic.m_pIns.Invoke_StartQinZi();
        }
        else
        {
            Singleton<WebView>.Instance.OpenUrl(item.Url + "?ch=" + Singleton<ProjectDataManager>.Instance.ChannelID + "&idg=" + Singleton<ProjectDataManager>.Instance.IDG);
        }
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
