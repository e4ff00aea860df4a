/*
 * Holds one achievement definition row: its ID, target and achievement types, two target values, a
 * default, a star stage, description, one reward, the panel to open and a location. Init fills it
 * from a comma-separated line, and ToString prints the same fields tab-separated.
 */
using System;

public class Achievement : IClassInit<Achievement> {

	/*      index 0    1           2               3       4       5         6        7      8           9          10            11
	 * 	   ID     TargetType  AchievementType Target1 Target2 Default   Star       Des    Reward1   Reward1Num  IntoPanel       Location
	 */

	private int _ID;
	private AchieveTargetType _TargetType;
	private AchieveType _AchievementType;
	private int _Target1;
	private int _Target2;
	private int _Default;
	private int _Stage;							//代表成就星级
	private string _Des;
	private ChipType _Reward1Type;
	private int _Reward1Num;
	private PANEL_NAME _intoPanel;
	private int _location;

	public int ID {
		get {
			return _ID;
		}
		set {
			_ID = value;
		}
	}

	public AchieveTargetType TargetType {
		get {
			return _TargetType;
		}
		set {
			_TargetType = value;
		}
	}

	public AchieveType AchievementType {
		get {
			return _AchievementType;
		}
		set {
			_AchievementType = value;
		}
	}

	public int Target1 {
		get {
			return _Target1;
		}
		set {
			_Target1 = value;
		}
	}

	public int Target2 {
		get {
			return _Target2;
		}
		set {
			_Target2 = value;
		}
	}

	public int Default {
		get {
			return _Default;
		}
		set {
			_Default = value;
		}
	}
	
	public int Stage {
		get {
			return _Stage;
		}
		set{
			_Stage = value;
		}
	}

	public string Des {
		get {
			return _Des;
		}
		set {
			_Des = value;
		}
	}

	public ChipType Reward1Type {
		get {
			return _Reward1Type;
		}
		set {
			_Reward1Type = value;
		}
	}

	public int Reward1Num {
		get {
			return _Reward1Num;
		}
		set {
			_Reward1Num = value;
		}
	}

	public PANEL_NAME IntoPanel
	{
		get{
			return _intoPanel;
		}
		set{ _intoPanel =value;}
	}

	public int Location {
		get {
			return _location;
		}
		set{ _location =value;}
	}

	/// <summary>
	/// Needs at least twelve comma-separated fields, indexed 0 to 11 as in the header above, and a
	/// missing index throws. Empty fields leave the member unchanged, so on a new object numbers
	/// stay 0 and enums take their zero value.
	/// </summary>
	public Achievement Init (string _param) {
		string[] _splitResult = _param.Split (',');
		if (!string.IsNullOrEmpty (_splitResult [0])) {
			_ID = int.Parse (_splitResult [0]);
		}
		if (!string.IsNullOrEmpty (_splitResult [1])) {
			_TargetType = ExMethod.Convert2EnumType<AchieveTargetType> (_splitResult [1]);
		}
		
		if (!string.IsNullOrEmpty (_splitResult [2])) {
			_AchievementType = ExMethod.Convert2EnumType<AchieveType> (_splitResult [2]);
		}
		if (!string.IsNullOrEmpty (_splitResult [3])) {
			_Target1 = int.Parse (_splitResult [3]);
		}
		if (!string.IsNullOrEmpty (_splitResult [4])) {
			_Target2 = int.Parse (_splitResult [4]);
		}
		if (!string.IsNullOrEmpty (_splitResult [5])) {
			_Default = int.Parse (_splitResult [5]);
		}
		if (!string.IsNullOrEmpty (_splitResult [6])) {
			_Stage = int.Parse (_splitResult [6]);
		}
		
		// The description is copied verbatim with no empty check. Because the split is on plain
		// commas, the text cannot contain a comma without shifting every later column.
		_Des = _splitResult [7];
		if (!string.IsNullOrEmpty (_splitResult [8])) {
			_Reward1Type = ExMethod.Convert2EnumType<ChipType> (_splitResult [8]);
		}
		if (!string.IsNullOrEmpty (_splitResult [9])) {
			_Reward1Num = int.Parse (_splitResult [9]);
		}
		
		if (!string.IsNullOrEmpty (_splitResult [10])) {
			// Column 10 is parsed into a PANEL_NAME with the same enum converter used for the chip
			// and achievement types.
			_intoPanel = ExMethod.Convert2EnumType<PANEL_NAME>(_splitResult [10]);
		}
		if (!string.IsNullOrEmpty (_splitResult [11])) {
			// For example, a line ending ",," leaves both IntoPanel and Location at their
			// defaults, since both fields still exist but are empty.
			_location = int.Parse(_splitResult [11]);
		}
		return this;
	}

	public override string ToString () {
		return ID + "\t" + TargetType + "\t" + AchievementType + "\t" + Target1 + "\t" + Target2 + "\t" + Default + "\t" + Stage + "\t" + Des + "\t" + Reward1Type + "\t" + Reward1Num + "\t" + IntoPanel + "\t" + Location;
	}

}
