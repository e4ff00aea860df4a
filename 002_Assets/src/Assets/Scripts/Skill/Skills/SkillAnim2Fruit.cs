/*
 * Registers as the Anim2Fruit skill; a hit adds SkillEV to the score, shows a two-second effect,
 * spawns a fruit and removes the monster.
 */
using UnityEngine;

// 技能--武器击中路边怪物时把怪物变成水果，并加分
public class SkillAnim2Fruit : SkillBase
{
    public override void Init()
    {
        CurSkillType = SkillType.Anim2Fruit;
        base.Init();
    }

    public void UseAnim2FruitSkill(Transform _monsterTrans)
    {
        RoleRunLogic.m_pIns.UpdateScore((int)SkillEV);
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_MONSTER, _monsterTrans.position + new Vector3(0, 0.5f, 2), Quaternion.identity, false);
        GameObject.Destroy(effect, 2);
        // The fruit is lifted one unit above where it spawns.
        SceneBuilder.m_pIns.GenerateFruit(_monsterTrans).transform.localPosition += new Vector3(0, 1f, 0);
        GameObject.Destroy(_monsterTrans.gameObject);
    }
}
