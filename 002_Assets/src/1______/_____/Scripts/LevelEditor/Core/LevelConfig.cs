/*
 * Holds one level's settings row. It covers identity and chapter, a major goal plus two minor
 * goals each with an int parameter, starting road shape, speed values, gift bag, finish distance,
 * cloth reward, start animations, boss setup, and bomb and missile HP. Init fills it from
 * twenty-seven comma-separated columns in a fixed order and returns the same instance, and
 * ToString writes the fields back tab-separated in that order. Enum columns go through
 * ExMethod.Convert2EnumType, floats through invariant-culture parsing and ints through int.Parse.
 */
using System;
using System.Globalization;

/// <summary>
/// 关卡信息表
/// </summary>
public class LevelConfig : IClassInit<LevelConfig>
{
	private int _levelID;
	private string _levelName;
	private int _chapterID;
	private string _desc;
	/// <summary>
	/// Goals come in type-and-parameter pairs: MajorGoal with MajorParam, MinorGoal1 with
	/// MinorParam1, and MinorGoal2 with MinorParam2.
	/// </summary>
	private LEVEL_GOAL_TYPE _majorGoal;
	private int _majorParam;
	private LEVEL_GOAL_TYPE _minorGoal1;
	private int _minorParam1;
	private LEVEL_GOAL_TYPE _minorGoal2;
	private int _minorParam2;
	private RoadShapeType _initSceneType;
	private float _initRate;
	private float _accSpeed;
	private GIFT_TYPE _giftBag;
	private string _tips;
	private float _finishDis;
	private ChipType _ClothID;
	private string _cameraStartAnim;
	/// <summary>
	/// Boss settings are split between ints (AI id, appear distance, change-row rate, IQ) and raw
	/// strings (healths, change-row duration). The strings are kept unparsed in this class.
	/// </summary>
	private int _levelBossAIId;
	private int _levelBossAppearDis;
	private string _levelBossHealths;
	private string _levelBossChangeRowDuration;
	private int _levelBossChangeRowRate;
	private int _levelBossIQ;
	private string _paperStartAnim;
	private int _bombHP;
	private int _missileHP;

	public int LevelID
	{
		get
		{
			return _levelID;
		}
		set
		{
			_levelID = value;
		}
	}
	public string LevelName
	{
		get
		{
			return _levelName;
		}
		set
		{
			_levelName = value;
		}
	}
	public int ChapterID
	{
		get
		{
			return _chapterID;
		}
		set
		{
			_chapterID = value;
		}
	}
	public string Desc
	{
		get
		{
			return _desc;
		}
		set
		{
			_desc = value;
		}
	}
	public LEVEL_GOAL_TYPE MajorGoal
	{
		get
		{
			return _majorGoal;
		}
		set
		{
			_majorGoal = value;
		}
	}
	public int MajorParam
	{
		get
		{
			return _majorParam;
		}
		set
		{
			_majorParam = value;
		}
	}
	public LEVEL_GOAL_TYPE MinorGoal1
	{
		get
		{
			return _minorGoal1;
		}
		set
		{
			_minorGoal1 = value;
		}
	}
	public int MinorParam1
	{
		get
		{
			return _minorParam1;
		}
		set
		{
			_minorParam1 = value;
		}
	}
	public LEVEL_GOAL_TYPE MinorGoal2
	{
		get
		{
			return _minorGoal2;
		}
		set
		{
			_minorGoal2 = value;
		}
	}
	public int MinorParam2
	{
		get
		{
			return _minorParam2;
		}
		set
		{
			_minorParam2 = value;
		}
	}
	public RoadShapeType InitSceneType
	{
		get
		{
			return _initSceneType;
		}
		set
		{
			_initSceneType = value;
		}
	}
	public float InitRate
	{
		get
		{
			return _initRate;
		}
		set
		{
			_initRate = value;
		}
	}
	public float AccSpeed
	{
		get
		{
			return _accSpeed;
		}
		set
		{
			_accSpeed = value;
		}
	}
	public GIFT_TYPE GiftBag
	{
		get
		{
			return _giftBag;
		}
		set
		{
			_giftBag = value;
		}
	}
	public string Tips
	{
		get
		{
			return _tips;
		}
		set
		{
			_tips = value;
		}
	}
	public float FinishDis
	{
		get
		{
			return _finishDis;
		}
		set
		{
			_finishDis = value;
		}
	}
	public ChipType ClothID
	{
		get
		{
			return _ClothID;
		}
		set
		{
			_ClothID = value;
		}
	}
	public string CameraStartAnim
	{
		get
		{
			return _cameraStartAnim;
		}
		set
		{
			_cameraStartAnim = value;
		}
	}
	public int LevelBossAIId
	{
		get
		{
			return _levelBossAIId;
		}
		set
		{
			_levelBossAIId = value;
		}
	}
	public int LevelBossAppearDis
	{
		get
		{
			return _levelBossAppearDis;
		}
		set
		{
			_levelBossAppearDis = value;
		}
	}
	public string LevelBossHealths
	{
		get
		{
			return _levelBossHealths;
		}
		set
		{
			_levelBossHealths = value;
		}
	}
	public string LevelBossChangeRowDuration
	{
		get
		{
			return _levelBossChangeRowDuration;
		}
		set
		{
			_levelBossChangeRowDuration = value;
		}
	}
	public int LevelBossChangeRowRate
	{
		get
		{
			return _levelBossChangeRowRate;
		}
		set
		{
			_levelBossChangeRowRate = value;
		}
	}
	public int LevelBossIQ
	{
		get
		{
			return _levelBossIQ;
		}
		set
		{
			_levelBossIQ = value;
		}
	}
	public string PaperStartAnim
	{
		get
		{
			return _paperStartAnim;
		}
		set
		{
			_paperStartAnim = value;
		}
	}
	public int BombHP
	{
		get
		{
			return _bombHP;
		}
		set
		{
			_bombHP = value;
		}
	}
	public int MissileHP
	{
		get
		{
			return _missileHP;
		}
		set
		{
			_missileHP = value;
		}
	}

	public LevelConfig Init(string _param)
	{
		// Columns 0–3 are LevelID, LevelName, ChapterID and Desc, and 4–9 are the three goal
		// pairs. Then come 10 InitSceneType, 11 InitRate, 12 AccSpeed, 13 GiftBag, 14 Tips, 15
		// FinishDis, 16 ClothID and 17 CameraStartAnim. Columns 18–23 are the boss columns,
		// followed by 24 PaperStartAnim, 25 BombHP and 26 MissileHP. A row shorter than
		// twenty-seven fields throws IndexOutOfRangeException, and extra fields past index 26 are
		// ignored.
		string[] param = _param.Split(new char[]{','});
	        if (!string.IsNullOrEmpty(param[0]))
        	{
			_levelID = int.Parse(param[0]);
       		}
			_levelName = param[1];
	        if (!string.IsNullOrEmpty(param[2]))
        	{
			_chapterID = int.Parse(param[2]);
       		}
			_desc = param[3];
	        // A blank goal cell leaves the enum at its current value, and a blank parameter leaves
	        // 0 on a new instance, so an unused minor goal can be left empty.
	        if (!string.IsNullOrEmpty(param[4]))
        	{
			_majorGoal = ExMethod.Convert2EnumType<LEVEL_GOAL_TYPE>(param[4]);
		}
	        if (!string.IsNullOrEmpty(param[5]))
        	{
			_majorParam = int.Parse(param[5]);
       		}
	        if (!string.IsNullOrEmpty(param[6]))
        	{
			_minorGoal1 = ExMethod.Convert2EnumType<LEVEL_GOAL_TYPE>(param[6]);
		}
	        if (!string.IsNullOrEmpty(param[7]))
        	{
			_minorParam1 = int.Parse(param[7]);
       		}
	        if (!string.IsNullOrEmpty(param[8]))
        	{
			_minorGoal2 = ExMethod.Convert2EnumType<LEVEL_GOAL_TYPE>(param[8]);
		}
	        if (!string.IsNullOrEmpty(param[9]))
        	{
			_minorParam2 = int.Parse(param[9]);
       		}
	        if (!string.IsNullOrEmpty(param[10]))
        	{
			_initSceneType = ExMethod.Convert2EnumType<RoadShapeType>(param[10]);
		}
	        if (!string.IsNullOrEmpty(param[11]))
        	{
			// InvariantCulture keeps "0.5" as 0.5 whatever the device locale. A value written with
			// a decimal comma would split into two columns and shift all later ones.
			_initRate = float.Parse(param[11], CultureInfo.InvariantCulture);
       		}
	        if (!string.IsNullOrEmpty(param[12]))
        	{
			_accSpeed = float.Parse(param[12], CultureInfo.InvariantCulture);
       		}
	        if (!string.IsNullOrEmpty(param[13]))
        	{
			_giftBag = ExMethod.Convert2EnumType<GIFT_TYPE>(param[13]);
		}
			// Tips, like the other text columns, is copied raw and can't contain commas, since
			// Split has no quoting.
			_tips = param[14];
	        if (!string.IsNullOrEmpty(param[15]))
        	{
			_finishDis = float.Parse(param[15], CultureInfo.InvariantCulture);
       		}
	        if (!string.IsNullOrEmpty(param[16]))
        	{
			_ClothID = ExMethod.Convert2EnumType<ChipType>(param[16]);
		}
			_cameraStartAnim = param[17];
	        if (!string.IsNullOrEmpty(param[18]))
        	{
			_levelBossAIId = int.Parse(param[18]);
       		}
	        if (!string.IsNullOrEmpty(param[19]))
        	{
			_levelBossAppearDis = int.Parse(param[19]);
       		}
			// Both boss strings are stored exactly as written, and nothing in this class checks
			// their format.
			_levelBossHealths = param[20];
			_levelBossChangeRowDuration = param[21];
	        if (!string.IsNullOrEmpty(param[22]))
        	{
			_levelBossChangeRowRate = int.Parse(param[22]);
       		}
	        if (!string.IsNullOrEmpty(param[23]))
        	{
			_levelBossIQ = int.Parse(param[23]);
       		}
			_paperStartAnim = param[24];
	        if (!string.IsNullOrEmpty(param[25]))
        	{
			_bombHP = int.Parse(param[25]);
       		}
	        if (!string.IsNullOrEmpty(param[26]))
        	{
			_missileHP = int.Parse(param[26]);
       		}
		return this;
	}

	public override string ToString()
	{
		// Enums print by name, bools as True or False, and floats in the current culture, with one
		// tab between each of the twenty-seven values.
		return LevelID + @"	" +LevelName + @"	" +ChapterID + @"	" +Desc + @"	" +MajorGoal + @"	" +MajorParam + @"	" +MinorGoal1 + @"	" +MinorParam1 + @"	" +MinorGoal2 + @"	" +MinorParam2 + @"	" +InitSceneType + @"	" +InitRate + @"	" +AccSpeed + @"	" +GiftBag + @"	" +Tips + @"	" +FinishDis + @"	" +ClothID + @"	" +CameraStartAnim + @"	" +LevelBossAIId + @"	" +LevelBossAppearDis + @"	" +LevelBossHealths + @"	" +LevelBossChangeRowDuration + @"	" +LevelBossChangeRowRate + @"	" +LevelBossIQ + @"	" +PaperStartAnim + @"	" +BombHP + @"	" +MissileHP;
		}
}
