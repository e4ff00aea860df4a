/*
 * A boss whose accepted hits may also hurt the hero with the same damage, plus sound and effect,
 * before the boss's own damage is applied.
 */
using UnityEngine;

public class SnakeLogic : BossLogic {
    public AudioClip HeroBeAttackClip;
    public EFFECT_TYPE HeroBeAttackEffectType;
    override public void BeAttack(int inDamage) {
        if (!CanBeAttack()) {
            return;
        }
        // The integer Range excludes 100, so 50 of 100 values pass: an even chance.
        if (Random.Range(0,100) <50)
        {
            MyDebug.LogError("Hero Be Hurt Too This Time !!!!!");
            MyDebug.LogError("Play Effect And Sound For This!!!!");
            RoleRunLogic.m_pIns.BeAttack(DEATH_TYPE.MONSTER, inDamage, false);
            SoundController.m_pIns.PlaySound(HeroBeAttackClip,false);
            EffectFactory.m_pInstance.CreateEffect(HeroBeAttackEffectType,false);
        }
        ComputeDamage(inDamage);
    }
}
