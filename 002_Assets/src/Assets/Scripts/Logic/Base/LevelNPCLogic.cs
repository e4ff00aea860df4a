/*
 * Creates the single PK opponent for an NPC level and tears it down. InitNPC first recycles any
 * previous NPC, then builds its AI, property and setting objects from the level config. It places
 * the NPC at a fixed position and initializes its PKControl, dash data and suit. Last, it
 * registers the NPC with PKLogic.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelNPCLogic
{
    public static LevelNPCLogic Instance { get { return Singleton<LevelNPCLogic>.Instance; } }
    //Cur NPC
    private PKCurNPC curNPCObj;

    private LevelNPCLogic()
    {
    }

    public PKCurNPC CurNPCObj { get { return curNPCObj; } }
    public NPCAI CurNPCAI { get; private set; }
    public NPCProperty CurNPCProperty { get; private set; }
    public NPCSetting CurNPCSetting { get; private set; }
    public PKControl CurNPCControl { get; private set; }

    private PKNPCType curNPCType;
    public void InitNPC(LevelNPCConfig _npcConfig)
    {
        Reset();
        curNPCType = (PKNPCType)_npcConfig.NpcType;
        // Fixed start point. Its x of -18 is below zero, so the lane check below always picks
        // ROW_TYPE.LEFT.
        Vector3 showPos = new Vector3(-18f, 15f, -85.6f);
        int npcPosType = 3;
        int npcStartLine = 3;

        curNPCObj = new PKCurNPC(curNPCType, PKLogic.m_pIns.GetNPCRival(curNPCType), npcPosType);

        CurNPCAI = new NPCAI(npcStartLine, _npcConfig.SwitchCD, _npcConfig.SwitchPro, _npcConfig.AtkCD, _npcConfig.FarDis, _npcConfig.FollowCD);

        // The four KeyValuePair arguments are passed as given, as pairs of a float and an int.
        CurNPCProperty = new NPCProperty(npcPosType, _npcConfig.NpcHP, _npcConfig.NpcAtk, _npcConfig.RunSpeed, _npcConfig.DeltaSpeed, _npcConfig.ItemLevel, npcStartLine, new KeyValuePair<float, int>(0.1f, 31), new KeyValuePair<float, int>(0.1f, 81), new KeyValuePair<float, int>(0.1f, 81), new KeyValuePair<float, int>(0.1f, 61));
        curNPCObj.SetPropertyInfo(CurNPCProperty);
        //Init NPC's Skill Info

        CurNPCSetting = new NPCSetting(SkillType.ExCoin);

        //Set Initial Position
        curNPCObj.SetSettingInfo(CurNPCSetting);
        curNPCObj.NPC4ThisTurn.SetActive(true);
        curNPCObj.NPC4ThisTurn.transform.position = showPos;
        curNPCObj.NPC4ThisTurn.transform.rotation = Quaternion.identity;

        //Update Paltform Type
        ROW_TYPE platformType = ROW_TYPE.MIDDLE;
        // The lane follows the sign of x: positive is RIGHT, negative is LEFT, zero is MIDDLE.
        if (showPos.x > 0f)
        {
            platformType = ROW_TYPE.RIGHT;
        }
        else if (showPos.x < 0f)
        {
            platformType = ROW_TYPE.LEFT;
        }

        // The cast throws if the NPC object has no PKControl component.
        CurNPCControl = (PKControl)curNPCObj.NPC4ThisTurn.GetComponent(typeof(PKControl));
        CurNPCControl.Init(curNPCType, curNPCObj.CurSetting, curNPCObj.CurProperty, CurNPCAI, platformType);
        CurNPCControl.InitDashInfo(_npcConfig.DistanceAndDashProMap, _npcConfig.DashTimeCount);

        curNPCObj.NPC4ThisTurn.GetComponent<HeroSuitManager>().ChangeSuit(_npcConfig.NpcCloth, true, true);

        PKLogic.m_pIns.InitLevelNPC(curNPCType, curNPCObj);
    }

    public void Reset()
    {
        // CurNPCControl is set in InitNPC whenever curNPCObj is, so it is available here. The
        // object goes back to PKLogic's pool before the reference is cleared.
        if (null != curNPCObj)
        {
            CurNPCControl.Reset4Level();
            PKLogic.m_pIns.RecycleNPC(curNPCType, curNPCObj.NPC4ThisTurn);
            curNPCObj = null;
        }
    }
}
