/// <summary>
/// Holds one row of a thirteen-column table and fills it in Init from a comma-separated line, with
/// cell i going to the i-th field in declaration order. Id, HP and FightMode are parsed as
/// integers, and RunAwayDistance and RatePro as floats with the invariant culture, so their decimal
/// separator is '.'. A blank cell in any of these five keeps the field's current value, which is 0
/// on a new instance. The other eight cells are stored as raw strings, so a blank one becomes an
/// empty string. Fewer than thirteen cells throws IndexOutOfRangeException. Init returns the same
/// instance, and ToString writes all values back tab-separated in column order.
/// </summary>
public class ChestMonsterProperty : IClassInit<ChestMonsterProperty> {

	private	int		_Id;

	private	string		_CMT;

	private	int		_HP;

	private	string		_DestType;

	private	string		_RewardType;

	private	string		_Distance;

	private	float		_RunAwayDistance;

	private	string		_StartRunAwayDropCoin;

	private	string		_RateTime;

	private	string		_Razz;

	private	float		_RatePro;

	private	string		_DeadReward;

	private	int		_FightMode;

	public 	int		Id{ 
		set{ _Id = value; }
		get{ return _Id;}}

	public 	string		CMT{ 
		set{ _CMT = value; }
		get{ return _CMT;}}

	public 	int		HP{ 
		set{ _HP = value; }
		get{ return _HP;}}

	public 	string		DestType{ 
		set{ _DestType = value; }
		get{ return _DestType;}}

	public 	string		RewardType{ 
		set{ _RewardType = value; }
		get{ return _RewardType;}}

	public 	string		Distance{ 
		set{ _Distance = value; }
		get{ return _Distance;}}

	public 	float		RunAwayDistance{ 
		set{ _RunAwayDistance = value; }
		get{ return _RunAwayDistance;}}

	public 	string		StartRunAwayDropCoin{ 
		set{ _StartRunAwayDropCoin = value; }
		get{ return _StartRunAwayDropCoin;}}

	public 	string		RateTime{ 
		set{ _RateTime = value; }
		get{ return _RateTime;}}

	public 	string		Razz{ 
		set{ _Razz = value; }
		get{ return _Razz;}}

	public 	float		RatePro{ 
		set{ _RatePro = value; }
		get{ return _RatePro;}}

	public 	string		DeadReward{ 
		set{ _DeadReward = value; }
		get{ return _DeadReward;}}

	public 	int		FightMode{ 
		set{ _FightMode = value; }
		get{ return _FightMode;}}
	
	public ChestMonsterProperty Init(string _param)
	{
		var splits = _param.Split(',');
		if (!string.IsNullOrEmpty(splits[0]))
			_Id = int.Parse(splits[0]);
		_CMT = splits[1];
		if (!string.IsNullOrEmpty(splits[2]))
			_HP = int.Parse(splits[2]);
		_DestType = splits[3];
		_RewardType = splits[4];
		_Distance = splits[5];
		if (!string.IsNullOrEmpty(splits[6]))
			_RunAwayDistance = float.Parse(splits[6], System.Globalization.CultureInfo.InvariantCulture);
		_StartRunAwayDropCoin = splits[7];
		_RateTime = splits[8];
		_Razz = splits[9];
		if (!string.IsNullOrEmpty(splits[10]))
			_RatePro = float.Parse(splits[10], System.Globalization.CultureInfo.InvariantCulture);
		_DeadReward = splits[11];
		if (!string.IsNullOrEmpty(splits[12]))
			_FightMode = int.Parse(splits[12]);

		return this;
	}

	public override string ToString()
	{
		return Id +"\t" + CMT +"\t" + HP +"\t" + DestType +"\t" + RewardType +"\t" + Distance +"\t" + RunAwayDistance +"\t" + StartRunAwayDropCoin +"\t" + RateTime +"\t" + Razz +"\t" + RatePro +"\t" + DeadReward +"\t" + FightMode;
	}
}
