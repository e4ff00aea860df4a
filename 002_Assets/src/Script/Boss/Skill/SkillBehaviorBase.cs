/*
 * Runs one use of a boss skill. Trigger builds the parameter object through the factory, resets
 * the timer, marks the skill as in use and tells the controller. Update adds up the time. End
 * clears the flag and notifies the controller.
 */
using UnityEngine;

// Boss技能行为基类：触发时解析参数(为空时用技能表里的默认参数)，计时，结束时通知技能控制器
public class SkillBehaviorBase
{
    protected SkillController _skillCtrl;
    protected LevelBossSkillConfig _data;
    protected SkillBehaviorParamBase _skillBehaviorParam;
    protected float _timing;
    private bool _using;

    public SkillController SkillCtrl { get { return _skillCtrl; } }
    public LevelBossSkillConfig Data { get { return _data; } }

    public virtual void Init(SkillController skillCtrl, LevelBossSkillConfig data)
    {
        _skillCtrl = skillCtrl;
        _data = data;
    }

    public virtual void Trigger(string param = null)
    {
        _skillBehaviorParam = SkillBehaviorFactory.CreateSkillBehaviorParam((SkillBehaviorType)_data.SkillBehaviorType,
            string.IsNullOrEmpty(param) ? _data.SkillBehaviorParam : param);
        _timing = 0f;
        _using = true;
        _skillCtrl.OnUsingSkill();
        if (!string.IsNullOrEmpty(_data.SkillStartFx))
        {
            _skillCtrl.Character.PlayEffect(_data.SkillStartFx, _skillCtrl.Character.transform);
        }
    }

    public virtual void Update()
    {
        _timing += Time.deltaTime;
    }

    public virtual void End()
    {
        // Because of the flag, repeated End calls do nothing, and OnSkillEnd fires once per
        // Trigger.
        if (!_using) return;
        _using = false;
        _skillCtrl.OnSkillEnd();
    }

    public bool Using()
    {
        return _using;
    }
}
