/*
 * Same effect as the coin skill under SkillType.SkillNew: SkillEV, cut to an int, goes into gold
 * and its scaled negative into the NPC's score.
 */
using UnityEngine;
public class NPCSkillNew : NPCSkillBase
{
	public NPCSkillNew ()
	{
	}
	public override void Init ()
	{
		CurSkillType = SkillType.SkillNew;
		base.Init ();
	}
	public void UseSkill(PKControl _pkControl)
	{
		PKLogic.m_pIns.CurNPCMap[_pkControl.CurNPCType].CurStatisticsInfo.Gold += (int)(SkillEV);
		PKLogic.m_pIns.UpdateScore(_pkControl.CurNPCType, -1 * PKLogic.SCORE_AFFECT_COINS * (int)(SkillEV));
	}
}
