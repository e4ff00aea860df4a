/*
 * Four food quality grades from best to worst, valued 0 to 3, each with an EnumDesc string.
 */
using UnityEngine;

public enum CK_FoodQuality
{
	[EnumDesc("美味的")]
	Perfect,
	[EnumDesc("好吃的")]
	Good,
	[EnumDesc("普通的")]
	Normal,
	[EnumDesc("失败的")]
	Faild,
	
}
