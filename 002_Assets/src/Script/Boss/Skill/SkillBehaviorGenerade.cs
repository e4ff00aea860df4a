/*
 * Launches a bomb attack as a boss skill: it sets the skill animation, marks this boss as
 * BossLogicManager's current boss, builds a BossAttackInfo from the parsed parameters, and asks
 * BossAttackInfoManager to start the attack.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillBehaviorGenerade : SkillBehaviorBase
{
    public override void Init(SkillController skillCtrl, LevelBossSkillConfig data)
    {
        base.Init(skillCtrl, data);
    }

    public override void Trigger(string param = null)
    {
        base.Trigger(param);

        SkillBehaviorGeneradeParam dParam = _skillBehaviorParam as SkillBehaviorGeneradeParam;
        SkillCtrl.Character.AnimaCtrl.TempSkillAnimName = _data.SkillAnimClip;

        BossLogicManager.m_pIns.CurLevelBossLogic = SkillCtrl.Character;

        int BossType = 1;
        Range<float> PlaceHolder2 = new Range<float>(0, 0);
        // The count range runs from Count to Count + 1, so a Count of 3 gives 3..4.
        Range<int> Range = new Range<int>(dParam.Count, dParam.Count + 1);
        List<BossWeaponType> list = new List<BossWeaponType>();
        list.Add(dParam.BombType);
        BossAttackInfo m_tBossInfo = new BossAttackInfo((ConfigBossType)BossType, PlaceHolder2, Range, list, 0);

        BossAttackInfoManager.m_pIns.CurBossInfo = m_tBossInfo;
        BossAttackInfoManager.m_pIns.innerCallAttack(dParam.WarningTime, dParam.GeneradeRandomPosMin, dParam.BombDis);

        // End runs in the same call as the attack request, so this behavior does not wait for the
        // bombs to play out.
        End();
    }

    public override void Update()
    {
        if(GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        base.Update();
    }

    public override void End()
    {
        base.End();
    }
}
