/*
 * Boss that dodges some hits. Once CanBeAttack passes, a roll of 0–99 below 20 (a 20% chance)
 * plays AvoidClip and the AvoidEffectType effect and skips ComputeDamage.
 */
using UnityEngine;

public class BaldLogic : BossLogic 
{
	public AudioClip AvoidClip;

	public EFFECT_TYPE AvoidEffectType;

	public BaldLogic()
	{
	}

	public override void BeAttack(int inDamage)
	{
		if (!CanBeAttack())
		{
			return;
		}

		if (Random.Range(0, 100) < 20)
		{
			MyDebug.LogError("Avoid The Attack This Time !!!!!");
			MyDebug.LogError("Play Effect And Sound For This Avoid !!!!");

			SoundController.m_pIns.PlaySound(AvoidClip, false);
			EffectFactory.m_pInstance.CreateEffect(AvoidEffectType, false);

			return;
		}

		ComputeDamage(inDamage);
	}
}
