/*
 * Implements the item effects a PK-mode NPC can pick up. Each item receives its PKControl in
 * BeginItem and applies its effect there. Heal, coin and gem act once. Magnet, jump, dash, shield,
 * titan drug and lightning run for a duration, which the MoreTime4Item skill lengthens when it is
 * the NPC's current skill. Timed items count Time.deltaTime in Update, which their owner must call
 * each frame. Dash, shield and titan drug expose IsFinish and AddCondition so that a new pickup
 * can lengthen a running item.
 */
using UnityEngine;
using GameLogicNew.ItemLogic;

public class NPCICPItemBase : ItemBase
{
    /// <summary>
    /// Set in BeginItem and read by every subclass afterwards, so BeginItem must run before Update
    /// or EndItem.
    /// </summary>
    protected PKControl pkControl;

    public NPCICPItemBase(int _type, float _effectValue)
        : base(_type, _effectValue)
    { }

    public virtual void BeginItem(PKControl _pk)
    {
        base.BeginItem();
        this.pkControl = _pk;
    }
}

public class NPCICPBase : NPCICPItemBase
{
    /// <summary>
    /// Duration in seconds; it starts as the effect value and may be lengthened in BeginItem.
    /// </summary>
    protected float m_fLastTime;
    protected float m_timer;
    /// <summary>
    /// Once set, Update stops counting, so the timer ends the item only once.
    /// </summary>
    protected bool m_bEnd;
    public NPCICPBase(int _type, float _effectValue)
        : base(_type, _effectValue)
    {
        m_fLastTime = _effectValue;
        m_bEnd = false;
        m_timer = 0f;
    }
    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);

        // CurSkill must be non-null here. With MoreTime4Item, the skill value is added to the
        // duration: 8 s plus 2 gives 10 s.
        if(pkControl.CurSkill.CurSkillType.Equals(SkillType.MoreTime4Item))
        {
            m_fLastTime = (pkControl.CurSkill as NPCSkillMoreTime4Item).UseMoreTime4ItemSkill(m_fLastTime);
        }
    }

    public override void EndItem()
    {
        m_timer = 0f;
        m_bEnd = true;
    }

    public override void Update()
    {
        if (m_bEnd)
            return;
        m_timer += Time.deltaTime;
        if (m_timer > m_fLastTime)
        {
            EndItem();
        }
    }
}

public class NPCICPMagnet : NPCICPBase
{
    public NPCICPMagnet(float _effectValue)
        : base(ItemType.ICPMagnet, _effectValue)
    {
        m_fLastTime = _effectValue;
        m_bEnd = false;
        m_timer = 0f;
    }

    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);

        pkControl.SetEnableSorbCoin(true);
    }

    public override void EndItem()
    {
        base.EndItem();
        pkControl.SetEnableSorbCoin(false);
    }
}

public class NPCICPJump : NPCICPBase
{
    public NPCICPJump(float _effectValue)
        : base(ItemType.ICPJump, _effectValue)
    {
        m_fLastTime = _effectValue;
        m_bEnd = false;
        m_timer = 0f;
    }

    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);
        pkControl.ActiveJumpItem(3.8f);
    }

    public override void EndItem()
    {
        base.EndItem();
        pkControl.RestoreJump();
        pkControl.SetEnableSorbCoin(false);
    }
}

public class NPCICPDash : NPCICPItemBase
{
    public float TimeLong = 0;
    private float timer = 0;
    /// <summary>
    /// Starts true, so IsFinish reports finished until BeginItem runs.
    /// </summary>
    private bool end = true;

    public NPCICPDash(float _effectValue)
        : base(ItemType.ICPDash, _effectValue)
    {
        TimeLong = _effectValue;
    }

    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);

        if (pkControl.CurSkill.CurSkillType.Equals(SkillType.MoreTime4Item))
        {
            TimeLong = (pkControl.CurSkill as NPCSkillMoreTime4Item).UseMoreTime4ItemSkill(TimeLong);
        }

        // The speed manager runs the dash itself; this item's timer only decides when IsFinish
        // turns true.
        pkControl.CurSpeedManager.StartDash(TimeLong);
        end = false;
        timer = 0;
    }

    /// <summary>
    /// Lengthens both the speed manager's dash and this item's TimeLong by the same amount, so
    /// IsFinish stays in step with the dash.
    /// </summary>
    public void AddCondition(float _deltaCondition)
    {
        pkControl.CurSpeedManager.AddDashTime(_deltaCondition);
        TimeLong += _deltaCondition;
    }

    public override void Update()
    {
        if (end)
            return;
        timer += Time.deltaTime;
        if (timer > TimeLong)
        {
            timer = 0;
            end = true;
        }
    }

    public bool IsFinish()
    {
        return end;
    }
}

public class NPCICPHealHP : NPCICPItemBase
{
    private int healHP;

    public NPCICPHealHP(float _effectValue)
        : base(ItemType.ICPHealHP, _effectValue)
    {
        // Fractional effect values are truncated, so 1.7 heals 1.
        this.healHP = (int)_effectValue;
    }

    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);
        pkControl.HealHP(healHP);
    }
}

public class NPCICPCoin : NPCICPItemBase
{
    public int CoinNum;
    public NPCICPCoin(float _effectValue)
        : base(ItemType.ICPCoin, _effectValue)
    {
        CoinNum = (int)_effectValue;
    }
    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);
        // Adds the coin count to this NPC's statistics in PKLogic, keyed by its NPC type; the
        // effect value 2.9 was truncated to 2.
        PKLogic.m_pIns.CurNPCMap[pkControl.CurNPCType].CurStatisticsInfo.Gold += CoinNum;
    }
}

public class NPCICPGem : NPCICPItemBase
{
    public int GemNum;
    public NPCICPGem(float _effectValue)
        : base(ItemType.ICPGem, _effectValue)
    {
        GemNum = (int)_effectValue;
    }

    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);
        PKLogic.m_pIns.CurNPCMap[pkControl.CurNPCType].CurStatisticsInfo.Gem += GemNum;
    }
}

public class NPCICPShield : NPCICPItemBase
{
    public float TimeLong = 0;
    private float timer = 0;
    private bool end = true;
    public NPCICPShield(float _effectValue)
        : base(ItemType.ICPShield, _effectValue)
    {
        TimeLong = _effectValue;
        end = true;
        timer = 0;
    }
    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);
        
        if (pkControl.CurSkill.CurSkillType.Equals(SkillType.MoreTime4Item))
        {
            TimeLong = (pkControl.CurSkill as NPCSkillMoreTime4Item).UseMoreTime4ItemSkill(TimeLong);
        }

        pkControl.BeInShield = true;
        end = false;
    }

    public void AddCondition(float _deltaCondition)
    {
        TimeLong += _deltaCondition;
    }

    public override void Update()
    {
        if (end)
            return;
        timer += Time.deltaTime;
        // Ends early when other code clears BeInShield; clearing it here also covers the timeout
        // case.
        if (timer > TimeLong || !pkControl.BeInShield)
        {
            timer = 0;
            end = true;
            pkControl.BeInShield = false;
        }
    }

    public bool IsFinish()
    {
        return end;
    }
}

public class NPCICPTitanDrug : NPCICPItemBase
{
    public float TimeLong = 0;
    private float timer = 0;
    private bool end = true;
    public NPCICPTitanDrug(float _effectValue)
        : base(ItemType.ICPTitanDrug, _effectValue)
    {
        TimeLong = _effectValue;
        end = true;
        timer = 0;
    }
    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);

        if (pkControl.CurSkill.CurSkillType.Equals(SkillType.MoreTime4Item))
        {
            TimeLong = (pkControl.CurSkill as NPCSkillMoreTime4Item).UseMoreTime4ItemSkill(TimeLong);
        }
        
        pkControl.BeInTitan = true;
        end = false;
    }

    public void AddCondition(float _deltaCondition)
    {
        TimeLong += _deltaCondition;
    }

    public override void Update()
    {
        if (end)
            return;
        timer += Time.deltaTime;
        // Same rule as the shield: a timeout or an outside clear of BeInTitan both finish the
        // drug.
        if (timer > TimeLong || !pkControl.BeInTitan)
        {
            timer = 0;
            end = true;
            pkControl.BeInTitan = false;
        }
    }
    public bool IsFinish()
    {
        return end;
    }
}

public class NPCICPLightning : NPCICPItemBase
{
    public float TimeLong = 0;
    private ProgressCntrol pc;
    private float timer = 0;
    public NPCICPLightning(float _effectValue)
        : base(ItemType.ICPLightning, _effectValue)
    {
        TimeLong = _effectValue;
        timer = 0;
    }

    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);

        if (pkControl.CurSkill.CurSkillType.Equals(SkillType.MoreTime4Item))
        {
            TimeLong = (pkControl.CurSkill as NPCSkillMoreTime4Item).UseMoreTime4ItemSkill(TimeLong);
        }

        RoleRunLogic.m_pIns.PreLightning();
        // Nothing is timed until the static lightning event fires; the handler then either starts
        // the progress tracker or ends the item.
        RoleRunLogic.OnLightningStateChange += onLightningStateChangeHandler;
    }

    private void onLightningStateChangeHandler(bool _beLightning)
    {
        // A lightning start while the player role is dead, or any lightning stop, ends the item
        // instead of creating a tracker.
        if (_beLightning && !RoleControl.m_pIns.m_bDead)
        {
            pc = new ProgressCntrol(m_ItemType, TimeLong);
        }
        else
        {
            EndItem();
        }
    }

    public override void Update()
    {
        // Idle until the tracker exists; afterwards the item ends on its own timer, on the
        // tracker's end, or when the lightning state goes off.
        if (pc != null)
        {
            timer += Time.deltaTime;
            pc.Update(0);
            if (timer >= TimeLong || pc.IsEnd() || !RoleRunLogic.m_pIns.BeInLightning)
            {
                EndItem();
            }
        }
    }

    public override void EndItem()
    {
        // Only a started item unsubscribes and clears the global lightning flag; nulling pc makes
        // later calls do nothing and makes IsFinish return true.
        if (pc != null)
        {
        	RoleRunLogic.OnLightningStateChange -= onLightningStateChangeHandler;
            RoleRunLogic.m_pIns.BeInLightning = false;
            if (!pc.IsFinish())
            {
                pc.Finish();               
            }
            pc = null;
        }
    }

    public bool IsFinish()
    {
        if (pc == null)
            return true;
        return pc.IsEnd();
    }
}
