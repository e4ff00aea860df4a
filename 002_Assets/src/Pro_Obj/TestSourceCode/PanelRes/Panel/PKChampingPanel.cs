/*
 * Shows the PK championship result. InitShow reads the award strings for the current model, each
 * in the form "Type:Count", and adds the ExTicket skill bonus to Ag, Au and Cu counts. It fills
 * one icon slot per entry, then grants the awards and closes, finishes and clears the PK progress
 * for that checkpoint. Restart re-initialises the entrance panel and returns to it.
 */
using System;
using UnityEngine;

/// <summary>
/// 闯关完成
/// </summary>
public class PKChampingPanel : BaseWin
{
    public static PKChampingPanel m_pIns = null;

    public UISprite[] AwardIcon;
    public UILabel[] AwardTxt;
    public UILabel[] AwardName;

    /// <summary>
    /// 冠军防伪标
    /// </summary>
    public UISprite ChampingIcon;

    private static Vector3 TWOAWARDPOS = new Vector3(-101, -153, 0);

    private static Vector3 ONEAWARDPOS = new Vector3(0, -153, 0);

    void Awake()
    {
        m_pIns = this;
    }

    public void InitShow()
    {
        SoundController.m_pIns.PlaySoundByName("PK_Win");
        int tCheckPoint = PKLogic.m_pIns.PKProgressInfoObj.CurModelID;
        string[] awardArr = PKLogic.m_pIns.GetAward(tCheckPoint, 1, true);

        ChampingIcon.spriteName = IconTool.GetChampionIconName(PKLogic.m_pIns.PKProgressInfoObj.CurModelID, "Icon_Kindergarten");
        // The first icon starts at the two-award position and moves to the centred one-award
        // position if any slot is empty.
        AwardIcon[0].transform.localPosition = TWOAWARDPOS;
        string[] tEndStr = new string[awardArr.Length];

        // Empty entries stay empty. For example, "Au:3" with an ExTicket SkillEV of 2 becomes
        // "Au:5", and the int cast drops any fraction of SkillEV.
        for (int i = 0; i < awardArr.Length; i++)
        {
            if (awardArr[i] != string.Empty)
            {
                string[] arr = awardArr[i].Split(':');
                ChipType name = arr[0].Convert2EnumType<ChipType>();
                int Count = int.Parse(arr[1]);
                if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.ExTicket))
                {
                    if (name == ChipType.Ag || name == ChipType.Au || name == ChipType.Cu)
                    {
                        Count += (int)((ExTicket)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.ExTicket)).SkillEV;
                    }
                }

                tEndStr[i] = arr[0].ToString() + ":" + Count.ToString();
            }
            else
            {
                tEndStr[i] = string.Empty;
            }

        }
        // tEndStr is indexed by icon slot, so GetAward must return at least as many entries as
        // there are AwardIcon slots.
        for (int i = 0; i < AwardIcon.Length; i++)
        {
            if (tEndStr[i] != string.Empty)
            {
                AwardIcon[i].gameObject.SetActive(true);
                string[] arr = tEndStr[i].Split(':');
                ChipType name = arr[0].Convert2EnumType<ChipType>();

                MailAwardIconTools.m_pIns.SetSprite(ref AwardIcon[i],  name,ATTACHICON_TYPE.MAIN);
                int Count = int.Parse(arr[1]);
                AwardTxt[i].SetText("X" + Count);
                AwardName[i].SetText(name.GetDesc());
            }
            else
            {
                AwardIcon[i].gameObject.SetActive(false);
                AwardIcon[0].transform.localPosition = ONEAWARDPOS;
            }
        }

        // Grants the adjusted strings. RoomInfo is then indexed by the checkpoint minus one to
        // close that room.
        PKLogic.m_pIns.AcceptAwards(tEndStr);
        PKEntrancePanelLogic.m_pIns.RoomInfo[tCheckPoint - 1].CloseThisModel();
        PKLogic.m_pIns.PKProgressInfoObj.SetFinish();
        PKLogic.m_pIns.PKHistoryInfo.ClearHistoryRecord();
        Singleton<CollectManager>.Instance.PKChampion(tCheckPoint);
    }

    /// <summary>
    /// 重新开始玩  点返回关卡
    /// </summary>
    public void Restart()
    {
        // Re-initialises the entrance panel before bringing it in, then calls ExPanel.
        PKEntrancePanelLogic.m_pIns.Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
        UILogic.m_pIns.ExPanel();
    }

    private Vector2 getIconSize(string _iconName)
    {
        // Names starting with "Fragment_" and any name not matched below both get 59 by 62.
        if (_iconName.StartsWith("Fragment_"))
        {
            return new Vector2(59, 62);
        }
        else if (_iconName.Equals("Icon_Gold"))
        {
            return new Vector2(53, 58);
        }
        else if (_iconName.Equals("Icon_Candy"))
        {
            return new Vector2(46, 60);
        }
        return new Vector2(59, 62);
    }
}
