/*
 * Holds the skills a PK NPC can carry. Each subclass sets its CurSkillType and then calls the base
 * Init. The base Init reads the skill level for the current hero type from GameRunningData, caps
 * it at 30 and looks up the skill value for that level. The Use methods apply that value to
 * healing, revival, score, coins, item duration or a monster hit.
 */
using UnityEngine;

public abstract class NPCSkillBase
{
    protected int SkillLevel;
    public SkillType CurSkillType;
    public float SkillEV
    {
        get;
        private set;
    }

    public virtual void Init()
    {
        SkillLevel = GameRunningData.m_pIns.GetPropertyAndSkillLevel(GameRunningData.m_pIns.CurHeroType);
		if (SkillLevel >= 30)
		{
			SkillLevel = 30;
		}
        SkillEV = SkillManager.m_pIns.SkillConfigObj.SkillMap[CurSkillType].LevelEVMap[SkillLevel];
    }
}

public class NPCSkillHealHP : NPCSkillBase
{
    private int lastHeal;
    public override void Init()
    {
        // The type must be set before base.Init, because the value lookup is keyed by it.
        CurSkillType = SkillType.HealHP;
        base.Init();
        
        lastHeal = 0;
    }

    public void UseHealHPSkill(PKControl _pkControl, float _length)
    {
        // The length is truncated before integer division, so with SkillEV 100 a length of 250
        // gives 2. One HP is healed each time this count rises, and SkillEV must be at least 1 to
        // avoid dividing by zero.
        int curHealHP = (int)_length / (int)SkillEV;
        if (lastHeal < curHealHP)
        {
            lastHeal = curHealHP;
            _pkControl.HealHP(1);
        }
    }
}

public class NPCSkillRevive : NPCSkillBase
{
    /// <summary>
    /// One revive per Init; a successful use spends it, and later calls return false.
    /// </summary>
    private int reviveCounts = 1;
    public override void Init()
    {
        CurSkillType = SkillType.Revive;
        base.Init();
        reviveCounts = 1;
    }

    public bool UseReviveSkill(PKControl _pkControl)
    {
        if (reviveCounts > 0)
        {
            MyDebug.LogError("Use Skill To Revive!!!");
            _pkControl.SetEnableSorbCoin(false);
            // The skill value is divided by 100, so 50 is passed as 0.5.
            _pkControl.Revive(SkillEV / 100);
            _pkControl.CurSpeedManager.SetEnable();
            EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_REVIVE, _pkControl.transform.position, _pkControl.transform.rotation, false);
            if (_pkControl.CurSpeedManager.speed > SpeedManager.REVIVE_TEST_SPEED)
            {
                _pkControl.CurSpeedManager.ChangeSpeed(-SpeedManager.REVIVE_REDUCE_SPEED);
            }
            reviveCounts--;
            return true;
        }
        return false;
    }
}

public class NPCSkillScoreBuff : NPCSkillBase
{
    public override void Init()
    {
        CurSkillType = SkillType.ScoreBuff;
        base.Init();
    }

    public int UseScoreBuffSkill(int _score)
    {
        // With SkillEV 20, a score of 250 returns 50; fractions are truncated.
        return (int)(_score * SkillEV / 100f);
    }
}

public class NPCSkillCoinBuff : NPCSkillBase
{
    public override void Init()
    {
        CurSkillType = SkillType.CoinBuff;
        base.Init();
    }

    public int UseCoinBuffSkill(int _coin)
    {
        return (int)(_coin * SkillEV / 100f);
    }
}

public class NPCSkillMoreTime4Item : NPCSkillBase
{
    public override void Init()
    {
        CurSkillType = SkillType.MoreTime4Item;
        base.Init();
    }

    public float UseMoreTime4ItemSkill(float _timeLength)
    {
        // Adds the skill value, in seconds, to an item's duration.
        return _timeLength + SkillEV;
    }
}

public class NPCSkillAnim2Fruit : NPCSkillBase
{
    public override void Init()
    {
        CurSkillType = SkillType.Anim2Fruit;
        base.Init();
    }

    public void UseAnim2FruitSkill(Transform _monsterTrans, PKControl _pkControl)
    {
        PKLogic.m_pIns.UpdateScore(_pkControl.CurNPCType, (int)SkillEV);
        GameObject effect2 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_MONSTER, _monsterTrans.transform.localPosition + new Vector3(0, 0.5f, 2), Quaternion.identity, false);
        SceneBuilder.m_pIns.GenerateFruit(_monsterTrans).transform.localPosition += new Vector3(0, 1f, 0);
        GameObject.Destroy(_monsterTrans.gameObject);
    }
}
