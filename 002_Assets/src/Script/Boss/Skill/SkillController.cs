/*
 * Holds a boss's skills and starts them on request. Init builds one behavior for each nonzero
 * skill slot through SkillBehaviorFactory, keyed by the config Id. TriggerSkill starts a behavior
 * only while the busy flag is clear, and Update drives the current behavior while it reports
 * Using(). The busy flag changes only through OnUsingSkill and OnSkillEnd.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillController
{
    Character _character;
    Dictionary<int, SkillBehaviorBase> _allSkillBehaviorDic;
    SkillBehaviorBase _curSkillBehavior;
    bool _usingSkill;

    public Character Character
    {
        get
        {
            return _character;
        }
    }

    public SkillBehaviorBase CurSkillBehavior
    {
        get
        {
            return _curSkillBehavior;
        }
    }

    public void Init(Character character)
    {
        _character = character;

        List<int> skillIds = new List<int>();

        // Slots Skill1 to Skill7 are read in order, and 0 marks an empty slot.
        int skillId = _character.LevelBossData.Skill1;

        if(skillId!=0)
        {
            skillIds.Add(skillId);
        }

        skillId = _character.LevelBossData.Skill2;

        if (skillId != 0)
        {
            skillIds.Add(skillId);
        }

        skillId = _character.LevelBossData.Skill3;

        if (skillId != 0)
        {
            skillIds.Add(skillId);
        }

        skillId = _character.LevelBossData.Skill4;

        if (skillId != 0)
        {
            skillIds.Add(skillId);
        }

        skillId = _character.LevelBossData.Skill5;

        if (skillId != 0)
        {
            skillIds.Add(skillId);
        }

        skillId = _character.LevelBossData.Skill6;

        if (skillId != 0)
        {
            skillIds.Add(skillId);
        }

        skillId = _character.LevelBossData.Skill7;

        if (skillId != 0)
        {
            skillIds.Add(skillId);
        }

        _allSkillBehaviorDic = new Dictionary<int,SkillBehaviorBase>();
        foreach(int item in skillIds)
        {
            LevelBossSkillConfig skillData = DataManager.LevelBossSkillDatas[item];
            SkillBehaviorBase lSkillBehavior = SkillBehaviorFactory.CreateSkillBehavior(this, skillData);
            if (lSkillBehavior != null)
            {
                // Keyed by the config's Id, so two slots naming the same skill share one entry,
                // and types the factory doesn't know are left out.
                _allSkillBehaviorDic[skillData.Id] = lSkillBehavior;
            }
        }

        _usingSkill = false;
    }

    public void Update() 
    {
        if (_curSkillBehavior != null && _curSkillBehavior.Using())
        {
            _curSkillBehavior.Update();
        }
    }

    public bool TriggerSkill(int skillId, string param = null) //< 触发技能
    {
        // The id must be a key registered in Init; any other id throws KeyNotFoundException.
        SkillBehaviorBase lSkillBehavior = _allSkillBehaviorDic[skillId];

        // A shape change ends the current behavior before the busy check below runs.
        if (lSkillBehavior.Data.SkillBehaviorType == (int)SkillBehaviorType.SkillBehaviorShapeChange)
        {
            if (_curSkillBehavior != null)
            {
                _curSkillBehavior.End();
            }
        }

        if (UsingSkill())
        {
            return false;
        }

        // The current behavior is replaced only after the busy check passes.
        _curSkillBehavior = lSkillBehavior;
        if (_curSkillBehavior != null)
        {
            _curSkillBehavior.Trigger(param);
            return true;
        }

        return false;
    }

    public bool UsingSkill()
    {
        return _usingSkill;
    }

    public void OnUsingSkill()
    {
        _usingSkill = true;
    }

    public void OnSkillEnd()
    {
        _usingSkill = false;
    }
}
