/*
 * Extends the base rank entry with counts of first, second and third places, parsed from the
 * server JSON after the base fields.
 */
using System;
using GameLogicNew.RoleLogicNew;
using LitJson;
using UnityEngine;


public class FunnyRankItem : RankItem
{
	public int Count1st;
	public int Count2nd;
	public int Count3rd;
   
	public override void FillValue(JsonData _json)
	{
		base.FillValue(_json);

		Count1st = System.Int32.Parse(_json["count1st"].ToString());

		Count2nd = System.Int32.Parse(_json["count2nd"].ToString());

		Count3rd = System.Int32.Parse(_json["count3rd"].ToString());
	}
}
