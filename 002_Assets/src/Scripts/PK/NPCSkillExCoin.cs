/*
 * Coin skill: adds SkillEV, cut to an int, to the NPC's gold, then lowers its score by
 * SCORE_AFFECT_COINS per coin through UpdateScore.
 */
using UnityEngine;
public class NPCSkillExCoin : NPCSkillBase
{
	public NPCSkillExCoin ()
	{
	}
	public override void Init ()
	{
		CurSkillType = SkillType.ExCoin;
		base.Init ();
	}
	public void UseExCoinSkill (PKControl _pkControl)
	{
		PKLogic.m_pIns.CurNPCMap[_pkControl.CurNPCType].CurStatisticsInfo.Gold += (int)SkillEV;
		PKLogic.m_pIns.UpdateScore(_pkControl.CurNPCType, -1 * PKLogic.SCORE_AFFECT_COINS * (int)SkillEV);
	}
}
