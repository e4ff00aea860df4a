/*
 * One lottery round: the JSON constructor reads the ticket type from "tt" and builds one
 * WheelAward per entry of "as". Init copies another wheel's type and shares its award list
 * reference. The parameterless constructor leaves AwardLst null, so ToString and GetAwardByIndex
 * throw until Init runs. GetAwardByIndex searches by AwardID, not list position, and returns null
 * when no award matches.
 */
using System.Collections.Generic;
using LitJson;
using System.Collections;

/// <summary>
/// 一轮活动
/// </summary>
public class Wheel
{
	/// <summary>
	/// 每天最大抽奖数量
	/// </summary>
	public readonly int MaxLotteryCountDaily = 5;
	/// <summary>
	/// 当前抽奖类型
	/// </summary>
	public TICKET_TYPE CurTicketType;
	/// <summary>
	/// 奖励对象集合
	/// </summary>
	public IList<WheelAward> AwardLst;

	public Wheel ()
	{
	}

	public Wheel (JsonData _json)
	{
		AwardLst = new List<WheelAward> ();

		CurTicketType = _json ["tt"].ToString ().Convert2EnumType<TICKET_TYPE> ();

		for (int i = 0; i < _json ["as"].Count; i++) {
			AwardLst.Add (new WheelAward (_json ["as"] [i]));
		}
	}

	public void Init (Wheel _wheel)
	{
		CurTicketType = _wheel.CurTicketType;
		AwardLst = _wheel.AwardLst;
	}

	public override string ToString ()
	{
		string result = CurTicketType.ToString () + "\n";
		for (int i = 0; i < AwardLst.Count; i++) {
			result += AwardLst [i].ToString ();
		}
		return result;
	}

	public WheelAward GetAwardByIndex (int _index)
	{
		for (int i = 0; i < AwardLst.Count; i++) {
			if (_index == AwardLst [i].AwardID) {
				return AwardLst [i];
			}
		}
		return null;
	}
}
