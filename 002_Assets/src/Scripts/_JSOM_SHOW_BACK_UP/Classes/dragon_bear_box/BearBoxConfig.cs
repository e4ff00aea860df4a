/*
 * Holds one bear box reward row (box index, reward chip type and count) parsed from a
 * comma-separated line. BearBoxConfigInfo searches these rows by index.
 */
using System;

public class BearBoxConfig : IClassInit<BearBoxConfig> {

	/*       1             2              3         
	 * 	     ID            RewardID1      RewardNum1 
	 */

	private int _bearBoxIndex;
	private ChipType _rewardID;
	private int _rewardCount;

	public int BearBoxIndex {
		get {
			return _bearBoxIndex;
		}
		set {
			_bearBoxIndex = value;
		}
	}
	

	public ChipType RewardID {
		get{
			return _rewardID;
		}
		set{
			_rewardID = value;
		}
	}
	
	public int RewardCount {
		get{
			return _rewardCount;
		}
		set{
			_rewardCount = value;
		}
	}

	/// <summary>
	/// Needs at least three fields, and empty ones keep their defaults. For example, "5,," yields
	/// index 5 with a zero-valued reward ID and count, and a non-numeric index or count makes
	/// int.Parse throw.
	/// </summary>
	public BearBoxConfig Init (string _param)
	{
		string[] _splitResult = _param.Split (',');
		if (!string.IsNullOrEmpty(_splitResult [0])) {
			_bearBoxIndex = int.Parse (_splitResult [0]);
		}
		if (!string.IsNullOrEmpty (_splitResult [1])) {
			_rewardID = ExMethod.Convert2EnumType<ChipType> (_splitResult [1]);
		}
		if (!string.IsNullOrEmpty(_splitResult [2])) {
			_rewardCount = int.Parse(_splitResult [2]);
		}
		
		return this;
	}

	public override string ToString ()
	{
		return BearBoxIndex + "\t" + RewardID + "\t" + RewardCount ;
	}
}
