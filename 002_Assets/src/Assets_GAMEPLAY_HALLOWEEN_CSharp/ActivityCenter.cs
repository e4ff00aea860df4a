/*
 * Routes callback messages from the Android web view into game screens. On Start the component
 * registers itself and the method name "pluginCallBack" with the WebView singleton. Each incoming
 * string is split on '|', and its second part is parsed as JSON. Only replies whose "code" is "0"
 * go on. The previous panel is brought back in first, then the JSON "id" is matched against
 * ACTIVITY_TYPE to open a mode, shop, panel or gift pop-up, or to show a message when the offer no
 * longer applies.
 */
using System;
using UnityEngine;
using LitJson;

public class ActivityCenter : MonoBehaviour 
{
	private void Start()
	{
		// The method is registered by name as a string, so renaming pluginCallBack without
		// changing this literal breaks the callback.
		Singleton<WebView>.Instance.RegistCallback(this,"pluginCallBack");
	}
	
	/// <summary>
	/// These are the numeric ids sent in the JSON "id" field. Values 4, 5 and 6 have no case in
	/// pluginCallBack, so they fall through to default and do nothing.
	/// </summary>
	public enum ACTIVITY_TYPE
	{
        ACTIVITY_PK             = 1,     // PK
        ACTIVITY_RANK           = 2,     // 排行榜
        ACTIVITY_LANTERN        = 3,     // 灯笼皮肤特卖
        ACTIVITY_250GEM         = 4,     // 首冲250钻
        ACTIVITY_SUPERROLEGIFT  = 5,     // 图图队长礼包
        ACTIVITY_IRONMANGIFT    = 6,     // 铁人皮肤礼包
        ACTIVITY_LEVELMAP       = 11,    // 挑战关卡，直接跳转关卡模式
        ACTIVITY_VIP            = 12,    // VIP活动
        ACTIVITY_GODNESSGIFT    = 13,    // 图图女王
        ACTIVITY_GODGIFT        = 14,    // 图图天王
        ACTIVITY_NEWIRONMANGIFT = 15,     // 多啦美
        ACTIVITY_PLAYBOY_GIFT   = 16,   // 壮壮
        ACTIVITY_CLOWN_GIFT = 17,   //  刷子
	}

    /// <summary>
    /// Expects at least two '|'-separated parts and uses only the second, JSON part. For example, a
    /// second part with code 0 and id 12 reaches the VIP case.
    /// </summary>
    private void pluginCallBack(string _param)
    {
        string[] strArray = _param.Split('|');
        string _json = strArray[1];

        // An empty JSON part is ignored before parsing, so no panel changes.
        if (_json.Equals(string.Empty))
        {
            return;
        }

        JsonData jd = JsonMapper.ToObject(_json);
        // Any code other than "0" stops here, before the panel stack is touched.
        if (!jd["code"].ToString().Equals("0"))
        {
            return;
        }

        // The last panel is restored for every id, including unknown ids that then do nothing.
        UILogic.m_pIns.BringLastPanelIn();
        // int.Parse throws if "id" is not numeric.
        switch (int.Parse(jd["id"].ToString()))
        {
            case (int)ACTIVITY_TYPE.ACTIVITY_PK:
                InitPanelLogic.m_pIns.Invoke_ShowPK();
                break;
            case (int)ACTIVITY_TYPE.ACTIVITY_RANK:
                UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
                break;
            case (int)ACTIVITY_TYPE.ACTIVITY_LANTERN:
                InitPanelLogic.m_pIns.Invoke_CharacterPanel();
                CharacterPanelLogic.m_pIns.Invoke_EnterLanternShop();
                break;
            case (int)ACTIVITY_TYPE.ACTIVITY_LEVELMAP:
                InitPanelLogic.m_pIns.Invoke_CharacterPanel();
                CharacterPanelLogic.m_pIns.SelectSon();
                CharacterPanelLogic.m_pIns.Invoke_StartGame();
                break;
            case (int)ACTIVITY_TYPE.ACTIVITY_VIP:
                // Only players at VIP level 0 get the VIP panel. INIT_PANEL is pushed after the
                // VIP panel is brought in, and the button sound is played as for a tap.
                if (Singleton<VipRunningData>.Instance.CurVipLevel == 0)
                {
                    UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
                    UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
                    VipSystemPanelLogic.m_pIns.OnEnter(null, null, true);
                    SoundController.m_pIns.PlaySoundByName("Button", false);
                }
                else
                {
                    PopPackageLogic.m_pIns.ShowRequestFail("您已购买黄金VIP，不必购买！");
                }
                break;
            case (int)ACTIVITY_TYPE.ACTIVITY_GODNESSGIFT:
                // Each gift case calls a PopPackageLogic Show method with false. A false return
                // leads to the "already unlocked, no need to buy" message instead.
                if (!PopPackageLogic.m_pIns.ShowMagic(false))
                {
                    PopPackageLogic.m_pIns.ShowRequestFail("图图妈妈已经解锁，不必购买！");
                }
                break;
            case (int)ACTIVITY_TYPE.ACTIVITY_GODGIFT:
                if (!PopPackageLogic.m_pIns.ShowMars(false))
                {
                    PopPackageLogic.m_pIns.ShowRequestFail("图图爸爸已经解锁，不必购买！");
                }
                break;
            case (int)ACTIVITY_TYPE.ACTIVITY_NEWIRONMANGIFT:
                if (!PopPackageLogic.m_pIns.ShowPlayboy(false))
                {
                    PopPackageLogic.m_pIns.ShowRequestFail("壮壮角色已经解锁，不必购买！");
                }
                break;
            case (int)ACTIVITY_TYPE.ACTIVITY_PLAYBOY_GIFT:
                if (!PopPackageLogic.m_pIns.ShowPlayboy(false))
                {
                    PopPackageLogic.m_pIns.ShowRequestFail("壮壮角色已经解锁，不必购买！");
                }
                break;
            case (int)ACTIVITY_TYPE.ACTIVITY_CLOWN_GIFT:
                if (!PopPackageLogic.m_pIns.ShowClown(false))
                {
                    PopPackageLogic.m_pIns.ShowRequestFail("刷子角色已经解锁，不必购买！");
                }
                break;
            default:
                break;
        }
    }   


}
