/*
 * Holds one row of the achievement stage table (level, title, reward chip type and amount), parsed
 * by Init from a comma-separated line of at least four fields.
 */
using System;

public class AchieveStage : IClassInit<AchieveStage>
{
	
	/*            1      2        3          4     
	 *     	   Level  Tittle  RewardType  RewardNum
	 */

	private int _Level;// --成就星级,不是eanm
	private string _Tittle;
	private ChipType _RewardType;
	private int _RewardNum;

	public int Level {
		get{
			return _Level;
		}
		set{
			_Level = value;
		}
	}

	public string Tittle {
		get{ return _Tittle;}
		set{ _Tittle = value;}
	}

	public ChipType RewardType {
		get{
			return _RewardType;
		}
		set{
			_RewardType = value;
		}
	}

	public int RewardNum {
		get {
			return _RewardNum;
		}
		set {
			_RewardNum = value;
		}
	}

	public AchieveStage Init (string _param)
	{
		string[] _splitResult = _param.Split (',');
		if (!string.IsNullOrEmpty (_splitResult [0])) {
			_Level = int.Parse (_splitResult [0]);
		}
		// Unlike the other columns, the title is stored as given, so an empty field yields an
		// empty string instead of keeping the previous value.
		_Tittle = _splitResult [1];
		if (!string.IsNullOrEmpty (_splitResult [2])) {
			_RewardType = ExMethod.Convert2EnumType<ChipType> (_splitResult [2]);
		}
		if (!string.IsNullOrEmpty (_splitResult [3])) {
			_RewardNum = int.Parse (_splitResult [3]);
		}
		return this;
	}

	public override string ToString ()
	{
		return Level + "\t" + Tittle + "\t" + RewardType + "\t" + RewardNum;
	}
}
