/*
 * Parses one wheel award from JSON fields id, name, content, type and num. A type of 1 marks an
 * entity award. The award's position angle comes from WheelAwardTools.GetAngle using its id, and
 * Radian converts that angle from degrees.
 */
using LitJson;
using System;

/// <summary>
/// 奖励对象
/// </summary>
public class WheelAward
{
	/// <summary>
	/// 奖励ID
	/// </summary>
	public int AwardID;
	public string AwardName;
	public string AwardContent;
	/// <summary>
	/// 是否为实体奖励
	/// </summary>
	bool isEntity;
	public bool IsEntity {
		get {
			return isEntity;
		}
		private set {
			isEntity = value;
		}
	}
	public int AwardCount;
	public float Angle4Pos { get; private set; }

	public float Radian { get { return Angle4Pos / 180 * (float)Math.PI; } }

	public bool IsMultiAward {
		get {
			// True when AwardContent holds more than one ';'-separated part.
			return AwardContent.Split (';').Length > 1;
		}
	}

	public WheelAward (JsonData _json)
	{
		AwardID = int.Parse (_json ["id"].ToString ());
		AwardName = _json ["name"].ToString ();
		AwardContent = _json ["content"].ToString ();
		IsEntity = int.Parse (_json ["type"].ToString ()) == 1;
		AwardCount = int.Parse (_json ["num"].ToString ());
		Angle4Pos = WheelAwardTools.GetAngle (AwardID);
	}

	public override string ToString ()
	{
		return AwardID.ToString () + "\t" + AwardName + "\t" + AwardContent + "\t" + IsEntity + "\t" + AwardCount.ToString () + "\t" + Angle4Pos.ToString () + "\t" + Radian.ToString ();
	}
}

public class WheelAwardTools
{
	/// <summary>
	/// 获取旋转角度
	/// </summary>
	public static float GetAngle (int _awardID)
	{
		// Each id moves 30 degrees clockwise from 75: id 0 gives 75 and id 3 gives -15.
		float angle4Pos = _awardID * -30 + 75;
		// Values below -180 wrap by adding 360; for example, id 9 gives -195, which becomes 165.
		if (angle4Pos < -180) {
			angle4Pos = 360 + angle4Pos;
		} else if (angle4Pos > 180) {
			angle4Pos -= angle4Pos;
		}
		return angle4Pos;
	}
}
