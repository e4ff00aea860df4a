/*
 * Holds one boss definition row: model, size, health-bar strings, defence, up to seven skill ids,
 * camera and movement values, appear and die effects, and a goal type. Init fills it from
 * twenty-one comma-separated columns and returns the same instance. ToString writes the fields
 * back tab-separated in column order. Clone gives a field-by-field copy, so a boss can be adjusted
 * without changing the row it came from.
 */
using System;
using System.Globalization;

/// <summary>
/// 关卡Boss配置
/// </summary>
public class LevelBossConfig : IClassInit<LevelBossConfig> , ICloneable
{
	private int _Id;
	private string _ModelName;
	private float _Height;
	private int _LevelBossType;
	/// <summary>
	/// Healths, HealthLength and HealthBarOffset stay as raw strings and are never split or parsed
	/// in this class.
	/// </summary>
	private string _Healths;
	private string _HealthLength;
	private string _HealthBarOffset;
	private int _Defence;
	/// <summary>
	/// Skill1 to Skill7 are plain int ids, and an empty cell leaves 0 on a new instance.
	/// </summary>
	private int _Skill1;
	private int _Skill2;
	private int _Skill3;
	private int _Skill4;
	private int _Skill5;
	private int _Skill6;
	private int _Skill7;
	private float _CameraMVDistance;
	private bool _CanChangeRow;
	private float _OperaterPosY;
	private string _AppearEffect;
	private LEVEL_GOAL_TYPE _BossDestType;
	private string _DieEffect;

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
	public string ModelName
	{
		get
		{
			return _ModelName;
		}
		set
		{
			_ModelName = value;
		}
	}
	public float Height
	{
		get
		{
			return _Height;
		}
		set
		{
			_Height = value;
		}
	}
	public int LevelBossType
	{
		get
		{
			return _LevelBossType;
		}
		set
		{
			_LevelBossType = value;
		}
	}
	public string Healths
	{
		get
		{
			return _Healths;
		}
		set
		{
			_Healths = value;
		}
	}
	public string HealthLength
	{
		get
		{
			return _HealthLength;
		}
		set
		{
			_HealthLength = value;
		}
	}
	public string HealthBarOffset
	{
		get
		{
			return _HealthBarOffset;
		}
		set
		{
			_HealthBarOffset = value;
		}
	}
	public int Defence
	{
		get
		{
			return _Defence;
		}
		set
		{
			_Defence = value;
		}
	}
	public int Skill1
	{
		get
		{
			return _Skill1;
		}
		set
		{
			_Skill1 = value;
		}
	}
	public int Skill2
	{
		get
		{
			return _Skill2;
		}
		set
		{
			_Skill2 = value;
		}
	}
	public int Skill3
	{
		get
		{
			return _Skill3;
		}
		set
		{
			_Skill3 = value;
		}
	}
	public int Skill4
	{
		get
		{
			return _Skill4;
		}
		set
		{
			_Skill4 = value;
		}
	}
	public int Skill5
	{
		get
		{
			return _Skill5;
		}
		set
		{
			_Skill5 = value;
		}
	}
	public int Skill6
	{
		get
		{
			return _Skill6;
		}
		set
		{
			_Skill6 = value;
		}
	}
	public int Skill7
	{
		get
		{
			return _Skill7;
		}
		set
		{
			_Skill7 = value;
		}
	}
	public float CameraMVDistance
	{
		get
		{
			return _CameraMVDistance;
		}
		set
		{
			_CameraMVDistance = value;
		}
	}
	public bool CanChangeRow
	{
		get
		{
			return _CanChangeRow;
		}
		set
		{
			_CanChangeRow = value;
		}
	}
	public float OperaterPosY
	{
		get
		{
			return _OperaterPosY;
		}
		set
		{
			_OperaterPosY = value;
		}
	}
	public string AppearEffect
	{
		get
		{
			return _AppearEffect;
		}
		set
		{
			_AppearEffect = value;
		}
	}
	public LEVEL_GOAL_TYPE BossDestType
	{
		get
		{
			return _BossDestType;
		}
		set
		{
			_BossDestType = value;
		}
	}
	public string DieEffect
	{
		get
		{
			return _DieEffect;
		}
		set
		{
			_DieEffect = value;
		}
	}

	public LevelBossConfig Init(string _param)
	{
		// Columns by position are 0 Id, 1 ModelName, 2 Height, 3 LevelBossType, 4–6 the three
		// health strings, 7 Defence, 8–14 Skill1–Skill7, 15 CameraMVDistance, 16 CanChangeRow, 17
		// OperaterPosY, 18 AppearEffect, 19 BossDestType and 20 DieEffect. Any row with fewer than
		// twenty-one fields throws IndexOutOfRangeException.
		string[] param = _param.Split(new char[]{','});
	        if (!string.IsNullOrEmpty(param[0]))
        	{
			_Id = int.Parse(param[0]);
       		}
			_ModelName = param[1];
	        if (!string.IsNullOrEmpty(param[2]))
        	{
			// Floats are parsed with InvariantCulture, so "2.5" reads as 2.5 whatever the device
			// locale. A decimal comma would be split off into a separate column anyway.
			_Height = float.Parse(param[2], CultureInfo.InvariantCulture);
       		}
	        if (!string.IsNullOrEmpty(param[3]))
        	{
			_LevelBossType = int.Parse(param[3]);
       		}
			_Healths = param[4];
			_HealthLength = param[5];
			_HealthBarOffset = param[6];
	        if (!string.IsNullOrEmpty(param[7]))
        	{
			_Defence = int.Parse(param[7]);
       		}
	        if (!string.IsNullOrEmpty(param[8]))
        	{
			_Skill1 = int.Parse(param[8]);
       		}
	        if (!string.IsNullOrEmpty(param[9]))
        	{
			_Skill2 = int.Parse(param[9]);
       		}
	        if (!string.IsNullOrEmpty(param[10]))
        	{
			_Skill3 = int.Parse(param[10]);
       		}
	        if (!string.IsNullOrEmpty(param[11]))
        	{
			_Skill4 = int.Parse(param[11]);
       		}
	        if (!string.IsNullOrEmpty(param[12]))
        	{
			_Skill5 = int.Parse(param[12]);
       		}
	        if (!string.IsNullOrEmpty(param[13]))
        	{
			_Skill6 = int.Parse(param[13]);
       		}
	        if (!string.IsNullOrEmpty(param[14]))
        	{
			_Skill7 = int.Parse(param[14]);
       		}
	        if (!string.IsNullOrEmpty(param[15]))
        	{
			_CameraMVDistance = float.Parse(param[15], CultureInfo.InvariantCulture);
       		}
	        if (!string.IsNullOrEmpty(param[16]))
        	{
			// bool.Parse accepts only True or False, in any case and with surrounding whitespace.
			// It throws FormatException on values such as 1 or yes.
			_CanChangeRow = bool.Parse(param[16]);
       		}
	        if (!string.IsNullOrEmpty(param[17]))
        	{
			_OperaterPosY = float.Parse(param[17], CultureInfo.InvariantCulture);
       		}
			_AppearEffect = param[18];
	        if (!string.IsNullOrEmpty(param[19]))
        	{
			_BossDestType = ExMethod.Convert2EnumType<LEVEL_GOAL_TYPE>(param[19]);
       		}
			_DieEffect = param[20];
		return this;
	}

	public override string ToString()
	{
		// Enums print by name and bools as True or False. Height and the other floats are
		// formatted with the current culture rather than InvariantCulture.
		return Id + @"	" +ModelName + @"	" +Height + @"	" +LevelBossType + @"	" +Healths + @"	" +HealthLength + @"	" +HealthBarOffset + @"	" +Defence + @"	" +Skill1 + @"	" +Skill2 + @"	" +Skill3 + @"	" +Skill4 + @"	" +Skill5 + @"	" +Skill6 + @"	" +Skill7 + @"	" +CameraMVDistance + @"	" +CanChangeRow + @"	" +OperaterPosY + @"	" +AppearEffect + @"	" +BossDestType + @"	" +DieEffect;
		}
		
		/// <summary>
		/// The explicit interface version returns the same typed copy as an object, so ICloneable
		/// callers and typed callers get identical results.
		/// </summary>
		Object ICloneable.Clone ()
		{
			return this.Clone ();
		}
		
		/// <summary>
		/// MemberwiseClone copies every field. All fields are numbers, bools, enums or immutable
		/// strings, so setting a property on the clone never changes the original.
		/// </summary>
		public LevelBossConfig Clone ()
		{
			return (LevelBossConfig)this.MemberwiseClone ();
		}
}
