/*
 * Holds one boss AI rule row, parsed by Init from eight comma-separated columns and turned back
 * into tab-separated text by ToString. Each row ties an AI id and a boss id to a trigger and a
 * skill. The trigger has a condition type, a parameter string and a once-only flag, and the skill
 * has an id and its own parameter string. Both parameter strings are kept unparsed here.
 */
using System;

/// <summary>
/// 关卡BossAI配置
/// </summary>
public class LevelBossAIConfig : IClassInit<LevelBossAIConfig>
{
	private int _Id;
	private int _AIId;
	private int _LevelBossId;
	private bool _TriggerOnce;
	private int _TriggerConditionType;
	private string _TriggerParam;
	private int _SkillId;
	private string _SkillParam;

	public int Id
	{
		get
		{
			return _Id;
		}
		set
		{
			_Id = value;
		}
	}
	public int AIId
	{
		get
		{
			return _AIId;
		}
		set
		{
			_AIId = value;
		}
	}
	public int LevelBossId
	{
		get
		{
			return _LevelBossId;
		}
		set
		{
			_LevelBossId = value;
		}
	}
	public bool TriggerOnce
	{
		get
		{
			return _TriggerOnce;
		}
		set
		{
			_TriggerOnce = value;
		}
	}
	public int TriggerConditionType
	{
		get
		{
			return _TriggerConditionType;
		}
		set
		{
			_TriggerConditionType = value;
		}
	}
	public string TriggerParam
	{
		get
		{
			return _TriggerParam;
		}
		set
		{
			_TriggerParam = value;
		}
	}
	public int SkillId
	{
		get
		{
			return _SkillId;
		}
		set
		{
			_SkillId = value;
		}
	}
	public string SkillParam
	{
		get
		{
			return _SkillParam;
		}
		set
		{
			_SkillParam = value;
		}
	}

	public LevelBossAIConfig Init(string _param)
	{
		// Columns by position are 0 Id, 1 AIId, 2 LevelBossId, 3 TriggerOnce, 4
		// TriggerConditionType, 5 TriggerParam, 6 SkillId and 7 SkillParam. A shorter row throws
		// IndexOutOfRangeException, and empty numeric or flag cells keep the field's current
		// value.
		string[] param = _param.Split(new char[]{','});
	        if (!string.IsNullOrEmpty(param[0]))
        	{
			_Id = int.Parse(param[0]);
       		}
	        if (!string.IsNullOrEmpty(param[1]))
        	{
			_AIId = int.Parse(param[1]);
       		}
	        if (!string.IsNullOrEmpty(param[2]))
        	{
			_LevelBossId = int.Parse(param[2]);
       		}
	        if (!string.IsNullOrEmpty(param[3]))
        	{
			_TriggerOnce = bool.Parse(param[3]);
       		}
	        if (!string.IsNullOrEmpty(param[4]))
        	{
			_TriggerConditionType = int.Parse(param[4]);
       		}
			// Parameter strings can't themselves contain commas, because the split would cut them
			// into extra columns and shift SkillId and SkillParam.
			_TriggerParam = param[5];
	        if (!string.IsNullOrEmpty(param[6]))
        	{
			_SkillId = int.Parse(param[6]);
       		}
			_SkillParam = param[7];
		return this;
	}

	public override string ToString()
	{
		return Id + @"	" +AIId + @"	" +LevelBossId + @"	" +TriggerOnce + @"	" +TriggerConditionType + @"	" +TriggerParam + @"	" +SkillId + @"	" +SkillParam;
		}
	}
