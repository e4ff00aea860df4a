/*
 * Holds one row of the achievement box reward table: a box index and up to four chip-type and
 * count pairs. Init fills it from a comma-separated line, and AchievementBoxInfo reads it.
 */
using System;

public class AchBoxReward : IClassInit<AchBoxReward>
{
	/*       1             2              3          4            5          6          7        8            9 
	 * 	     ID            RewardID1      RewardNum1 RewardID2    RewardNum2 RewardID3  RewardNum3 RewardID4  RewardNum4 
	 */

	private int _achBoxIndex;
	/// <summary>
	/// Each ID and count pair forms one reward slot, and AchievementBoxInfo treats an ID of
	/// ChipType.None as an empty slot.
	/// </summary>
	private ChipType _rewardID1;
	private int _rewardCount1;
	
	private ChipType _rewardID2;
	private int _rewardCount2;
	
	private ChipType _rewardID3;
	private int _rewardCount3;
	
	private ChipType _rewardID4;
	private int _rewardCount4;

	public int AchBoxIndex {
		get {
			return _achBoxIndex;
		}
		set {
			_achBoxIndex = value;
		}
	}

	public ChipType RewardID1 {
		get{
			return _rewardID1;
		}
		set{
			_rewardID1 = value;
		}
	}
	
	public int RewardCount1 {
		get{
			return _rewardCount1;
		}
		set{
			_rewardCount1 = value;
		}
	}
	
	public ChipType RewardID2 {
		get{
			return _rewardID2;
		}
		set{
			_rewardID2 = value;
		}
	}
	
	public int RewardCount2 {
		get{
			return _rewardCount2;
		}
		set{
			_rewardCount2 = value;
		}
	}
	
	public ChipType RewardID3 {
		get{
			return _rewardID3;
		}
		set{
			_rewardID3 = value;
		}
	}
	
	public int RewardCount3 {
		get{
			return _rewardCount3;
		}
		set{
			_rewardCount3 = value;
		}
	}
	
	public ChipType RewardID4 {
		get{
			return _rewardID4;
		}
		set{
			_rewardID4 = value;
		}
	}
	
	public int RewardCount4 {
		get{
			return _rewardCount4;
		}
		set{
			_rewardCount4 = value;
		}
	}	

	/// <summary>
	/// Splits on plain commas, so fields cannot contain commas, and needs at least nine fields or
	/// indexing throws. An empty field leaves that member at its default: "3,Gem,50,,,,,," gives
	/// index 3, one Gem slot of 50, and three slots with a zero-valued ID and count 0.
	/// </summary>
	public AchBoxReward Init (string _param)
	{
		string[] _splitResult = _param.Split (',');
		if (!string.IsNullOrEmpty(_splitResult [0])) {
			_achBoxIndex = int.Parse (_splitResult [0]);
		}
		if (!string.IsNullOrEmpty (_splitResult [1])) {
			_rewardID1 = ExMethod.Convert2EnumType<ChipType> (_splitResult [1]);
		}
		if (!string.IsNullOrEmpty(_splitResult [2])) {
			// A non-numeric count makes int.Parse throw instead of being skipped.
			_rewardCount1 = int.Parse(_splitResult [2]);
		}
		
		if (!string.IsNullOrEmpty(_splitResult [3])) {
			_rewardID2 = ExMethod.Convert2EnumType<ChipType> (_splitResult [3]);
		}
		if (!string.IsNullOrEmpty(_splitResult [4])) {
			_rewardCount2 = int.Parse(_splitResult [4]);
		}
		
		if (!string.IsNullOrEmpty(_splitResult [5])) {
			_rewardID3 = ExMethod.Convert2EnumType<ChipType> (_splitResult [5]);
		}
		if (!string.IsNullOrEmpty(_splitResult [6])) {
			_rewardCount3 = int.Parse(_splitResult [6]);
		}
		
		if (!string.IsNullOrEmpty(_splitResult [7])) {
			_rewardID4 = ExMethod.Convert2EnumType<ChipType> (_splitResult [7]);
		}
		if (!string.IsNullOrEmpty(_splitResult [8])) {
			_rewardCount4 = int.Parse(_splitResult [8]);
		}
		// Returns the same instance, so a new object can be created and filled in one expression.
		return this;
	}

	public override string ToString ()
	{
		// Fields are tab-separated in column order, one ID and count per slot.
		return AchBoxIndex + "\t" + RewardID1 + "\t" + RewardCount1 + "\t" + RewardID2 + "\t" + RewardCount2 + "\t" + RewardID3 + "\t" + RewardCount3 + "\t" + RewardID4 + "\t" + RewardCount4;
	}
}
