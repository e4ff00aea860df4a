/*
 * Runs a summon skill by handing the spawning to an appear strategy chosen from SummonAppearType.
 * With DelayPlay false the strategy starts inside Trigger; otherwise Update starts it once, after
 * DelaySummonTime seconds. Update then forwards each unpaused frame to the strategy, which calls
 * End when all summons have appeared, and End drops the strategy.
 */
using UnityEngine;

public class SkillBehaviorSummon : SkillBehaviorBase
{
    SkillBehaviorSummonParam _summonParam;
    SkillBheaviorSummonAppearBase _appear;
    private bool _triggerBehaviorAppear;

    public float DelaySummonTime = 0.5f;

    public SkillBehaviorSummonParam SummonParam
    {
        get
        {
            return _summonParam;
        }
    }

    public override void Trigger(string param = null)
    {
        base.Trigger(param);

        _summonParam = _skillBehaviorParam as SkillBehaviorSummonParam;
        SkillCtrl.Character.AnimaCtrl.PlaySkill(_data.SkillAnimClip);
        _triggerBehaviorAppear = false;

        if (!_summonParam.DelayPlay)
        {
            CreateAndUse();
        }
    }

    public void CreateAndUse()
    {
        _summonParam = _skillBehaviorParam as SkillBehaviorSummonParam;
        SkillCtrl.Character.AnimaCtrl.PlaySkill(_data.SkillAnimClip);

        if (_summonParam.SummonAppearType == SummonAppearType.AppearPosType)
        {
            _appear = new SkillBheaviorSummonAppearPos();
        }
        else if (_summonParam.SummonAppearType == SummonAppearType.None)
        {
            _appear = new SkillBheaviorSummonAppearNone();
        }
        else if (_summonParam.SummonAppearType == SummonAppearType.AppearScaleType)
        {
            _appear = new SkillBheaviorSummonAppearScale();
        }
        // SummonAppearType must be one of the three handled values; otherwise _appear is still
        // null here and this call throws.
        _appear.Trigger(this);
    }

    public override void Update()
    {
        if(GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        base.Update();

        // _triggerBehaviorAppear makes the delayed start happen once per Trigger. With the default
        // 0.5 s, it fires on the first unpaused frame at or after 0.5 s.
        if(_timing >= DelaySummonTime && !_triggerBehaviorAppear && _summonParam.DelayPlay)
        {
            CreateAndUse();
            _triggerBehaviorAppear = true;
        }

        if (_appear != null)
        {
            _appear.Update();
        }
    }

    public override void End()
    {
        base.End();
        _appear = null;
    }
}
