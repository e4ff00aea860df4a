/*
 * Holds one boss skill row: name, animation clip, behaviour type and parameter, auto-trigger type
 * and parameter, and start effect. Init reads eight comma-separated columns into it, and ToString
 * writes them back tab-separated. Clone returns a field-by-field copy that shares nothing mutable
 * with the original.
 */
using System;

/// <summary>
/// 关卡Boss技能配置
/// </summary>
public class LevelBossSkillConfig : IClassInit<LevelBossSkillConfig> , ICloneable
{
	private int _Id;
	private string _SkillName;
	private string _SkillAnimClip;
	private int _SkillBehaviorType;
	private string _SkillBehaviorParam;
	private int _AutoTriggerType;
	private string _AutoTriggerParam;
	private string _SkillStartFx;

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
	public string SkillName
	{
		get
		{
			return _SkillName;
		}
		set
		{
			_SkillName = value;
		}
	}
	public string SkillAnimClip
	{
		get
		{
			return _SkillAnimClip;
		}
		set
		{
			_SkillAnimClip = value;
		}
	}
	public int SkillBehaviorType
	{
		get
		{
			return _SkillBehaviorType;
		}
		set
		{
			_SkillBehaviorType = value;
		}
	}
	public string SkillBehaviorParam
	{
		get
		{
			return _SkillBehaviorParam;
		}
		set
		{
			_SkillBehaviorParam = value;
		}
	}
	public int AutoTriggerType
	{
		get
		{
			return _AutoTriggerType;
		}
		set
		{
			_AutoTriggerType = value;
		}
	}
	public string AutoTriggerParam
	{
		get
		{
			return _AutoTriggerParam;
		}
		set
		{
			_AutoTriggerParam = value;
		}
	}
	public string SkillStartFx
	{
		get
		{
			return _SkillStartFx;
		}
		set
		{
			_SkillStartFx = value;
		}
	}

	public LevelBossSkillConfig Init(string _param)
	{
		// Columns by position are 0 Id, 1 SkillName, 2 SkillAnimClip, 3 SkillBehaviorType, 4
		// SkillBehaviorParam, 5 AutoTriggerType, 6 AutoTriggerParam and 7 SkillStartFx. Only the
		// three int columns are parsed; an empty one keeps the field's current value, and a short
		// row throws IndexOutOfRangeException.
		string[] param = _param.Split(new char[]{','});
	        if (!string.IsNullOrEmpty(param[0]))
        	{
			_Id = int.Parse(param[0]);
       		}
			_SkillName = param[1];
			_SkillAnimClip = param[2];
	        if (!string.IsNullOrEmpty(param[3]))
        	{
			_SkillBehaviorType = int.Parse(param[3]);
       		}
			_SkillBehaviorParam = param[4];
	        if (!string.IsNullOrEmpty(param[5]))
        	{
			_AutoTriggerType = int.Parse(param[5]);
       		}
			_AutoTriggerParam = param[6];
			_SkillStartFx = param[7];
		return this;
	}

	public override string ToString()
	{
		return Id + @"	" +SkillName + @"	" +SkillAnimClip + @"	" +SkillBehaviorType + @"	" +SkillBehaviorParam + @"	" +AutoTriggerType + @"	" +AutoTriggerParam + @"	" +SkillStartFx;
		}
		
		Object ICloneable.Clone ()
		{
			return this.Clone ();
		}
		
		/// <summary>
		/// Every field is a value or an immutable string, so this memberwise copy can be edited
		/// freely without touching the source row.
		/// </summary>
		public LevelBossSkillConfig Clone ()
		{
			return (LevelBossSkillConfig)this.MemberwiseClone ();
		}
}
