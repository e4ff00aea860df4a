/*
 * Holds one player's ranking entry, filled from server JSON in two stages. Init reads the
 * rank-list fields, and FillValue later adds role, level, decoration and previous-season data from
 * a detail reply. IconName turns stored head names into a Role-plus-hero-type form when it is
 * read. Clone copies every field so one entry can seed another. ID and CurRank are always set
 * together, from the same rank value.
 */
using UnityEngine;
using System;
using LitJson;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;

public class RankItem : Item
{
    public int CurSeasonID;             //当前赛季ID

    public string UID;                  //UID

    public string UName;                //昵称

    public string ChannelID;            //通道ID

    public int CurScore;                //当前成绩

    public int CurRank;                 //当前排名

    public DateTime PeriodTime;         //分数达到当前区间的时间

    protected string iconName = string.Empty;

    protected int roleType;

    public int RoleLevel;               //角色等级

    public string DecorateInfo;         //角色装饰信息

    public int LastSeasonScore;         //上一次记录的分数

    public int LastSeasonRank;          //上一次记录中的排名


    /// <summary>
    /// Returns before touching any field when rank is missing, null or the empty string, so such an
    /// entry keeps whatever values it already had; for a fresh object that means a null UID and
    /// UName. season_id is optional, and without it CurSeasonID is left unchanged.
    /// </summary>
    public override void Init(LitJson.JsonData _json)
    {
        if (!_json.ContainsKey("rank") || _json["rank"] == null || _json["rank"].Equals(string.Empty))
            return;
        ID = CurRank = int.Parse(_json["rank"].ToString());
        UID = _json["u_id"].ToString();
        UName = _json["name"].ToString();
        ChannelID = _json["channel"].ToString();
        CurScore = int.Parse(_json["score"].ToString());
        PeriodTime = DateTime.Parse(_json["time"].ToString());
        IconName = _json["icon"].ToString();
        if (_json.ContainsKey("season_id") && !string.IsNullOrEmpty(_json["season_id"].ToString()))
        {
            CurSeasonID = int.Parse(_json["season_id"].ToString());
        }
    }
    /// <summary>
    /// Parses role, lv and equip, then swaps two decoration codes: "2" becomes "3" for TuTu, and
    /// "3" becomes "2" for TTMother. A null or empty pre_score sets both previous-season fields to
    /// -1, meaning no earlier record. Otherwise pre_score and pre_rank are both parsed.
    /// </summary>
    public virtual void FillValue(JsonData _json)
    {
        RoleType = int.Parse(_json["role"].ToString());
        RoleLevel = int.Parse(_json["lv"].ToString());
        DecorateInfo = _json["equip"].ToString();
        if (RoleType == RoleLogicNew.HeroType.TuTu && DecorateInfo.Equals("2"))
            DecorateInfo = "3";
        else if (RoleType == RoleLogicNew.HeroType.TTMother && DecorateInfo.Equals("3"))
            DecorateInfo = "2";
        if (_json["pre_score"] == null || _json["pre_score"].Equals(string.Empty))
        {
            LastSeasonScore = LastSeasonRank = -1;
        }
        else
        {
            LastSeasonScore = int.Parse(_json["pre_score"].ToString());
            LastSeasonRank = int.Parse(_json["pre_rank"].ToString());
        }
    }

    /// <summary>
    /// Joins the fields with tabs; CurRank is not part of the output.
    /// </summary>
    public override string ToString()
    {
        return CurSeasonID + "\t" + UID + "\t" + UName + "\t" + ChannelID + "\t" + CurScore + "\t" + PeriodTime + "\t" + IconName + "\t" + RoleType + "\t" + RoleLevel + "\t" + DecorateInfo + "\t" + LastSeasonScore + "\t" + LastSeasonRank;
    }

    public string IconName
    {
        // The getter writes its result back into iconName, so a legacy head name such as Head_Dad
        // is replaced once and later reads return the stored Role form. Any name that is not
        // listed and does not already start with Role falls back to the TuTu role, and so does an
        // empty name.
        get
        {
            if (iconName.Equals("Head_Son"))
            {
                iconName = "Role" + RoleLogicNew.HeroType.TuTu;
            }
            else if (iconName.Equals("Head_Dad"))
            {
                iconName = "Role" + RoleLogicNew.HeroType.TTFather;
            }
            else if (iconName.Equals("Head_Mum") || iconName.Equals("Head_MumChristmas"))
            {
                iconName = "Role" + RoleLogicNew.HeroType.TTMother;
            }
            else if (iconName.Equals("Head_Xiaoming"))
            {
                iconName = "Role" + RoleLogicNew.HeroType.ZhuangZhuang;
            }
            else if (iconName.Equals("Head_Candy") || iconName.Equals("Head_Tiemian"))
            {
                iconName = "Role" + RoleLogicNew.HeroType.ShuaZi;
            }
            else if (iconName.Equals("Head_Meixian") || iconName.Equals("Head_Dudu"))
            {
                iconName = "Role" + RoleLogicNew.HeroType.XiaoMei;
            }
            else if (!iconName.StartsWith("Role"))
            {
                iconName = "Role" + RoleLogicNew.HeroType.TuTu;
            }
            return iconName;
        }
        set
        {
            iconName = value;
        }
    }

    public int RoleType
    {
        get
        {
            return roleType;
        }
        set
        {
            roleType = value;
        }
    }

    public bool IsMaxLevel
    {
        get
        {
            // True only when the level equals the maximum RolePropertyManager gives for this
            // RoleType; RoleType is set by FillValue or Clone, so before either it compares
            // against the maximum for type 0.
            return RoleLevel == RolePropertyManager.m_pIns.GetMaxRoleLevel(RoleType);
        }
    }

    public bool IsSelf
    {
        get { return UID.Equals(UserAccount.Instance.UID); }
    }

    public void Clone(RankItem _item)
    {
        CurSeasonID = _item.CurSeasonID;
        ID = CurRank = _item.CurRank;
        UID = _item.UID;
        UName = _item.UName;
        ChannelID = _item.ChannelID;
        CurScore = _item.CurScore;
        PeriodTime = _item.PeriodTime;
        // Reads through the IconName getter, so the copy gets the normalized name and the source's
        // stored name is normalized as well.
        IconName = _item.IconName;
        RoleType = _item.RoleType;
        RoleLevel = _item.RoleLevel;
        DecorateInfo = _item.DecorateInfo;
        LastSeasonScore = _item.LastSeasonScore;
        LastSeasonRank = _item.LastSeasonRank;
    }
}
