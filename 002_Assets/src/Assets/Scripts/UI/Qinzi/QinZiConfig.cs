/*
 * Static text and icon tables for the parent–child mode, built once by the static constructor
 * before first use. Goal texts and RuleDesc use NGUI color markup, where [rrggbb] starts a color
 * and [-] ends it.
 */
using System.Collections.Generic;

public class QinZiConfig
{
	public struct GoalDesc
	{
		public string GoalStr;

		public string FinishStr;

		public GoalDesc(string _goal, string _finish)
		{
			GoalStr = _goal;
			FinishStr = _finish;
		}
	}

	public struct GoalDescUp
	{
		public string Desc1;

		public string Desc2;

		public GoalDescUp(string _desc1, string _desc2)
		{
			Desc1 = _desc1;
			Desc2 = _desc2;
		}
	}

	/// <summary>
	/// Holds, per game target, the goal sentence and the short label for what is compared.
	/// </summary>
	public static IDictionary<QinZiGameTarget, GoalDesc> GoalDescMap;

	/// <summary>
	/// Sprite names per game target.
	/// </summary>
	public static IDictionary<QinZiGameTarget, string> GoalIconMap;

	/// <summary>
	/// Keyed by whether the child won; gives the reminder of which side must carry out the drawn
	/// reward.
	/// </summary>
	public static IDictionary<bool, string> IsChildWinAbideMap;

	/// <summary>
	/// Keyed true when the child runs and false when a parent runs; Desc1 says who runs and Desc2
	/// says who picks the character.
	/// </summary>
	public static IDictionary<bool, GoalDescUp> WitchPlayDesMap;

	/// <summary>
	/// Rules text for the mode, including the tie-break that goes to the shorter time.
	/// </summary>
	public static string RuleDesc;

	static QinZiConfig()
	{
		GoalDescMap = new Dictionary<QinZiGameTarget, GoalDesc>
		{
			{
				QinZiGameTarget.HIGHERSCORE,
				new GoalDesc("[984015]在一局乐跑中获得更多的[-][e43600]分数[-][984015]！[-]", "分数")
			},
			{
				QinZiGameTarget.MORECOINS,
				new GoalDesc("[984015]在一局乐跑中获得更多的[-][e43600]金币[-][984015]！[-]", "金币数量")
			},
			{
				QinZiGameTarget.MOREFRUIT,
				new GoalDesc("[984015]在一局乐跑中吃到更多的[-][e43600]食材[-][984015]！[-]", "食材个数")
			},
			{
				QinZiGameTarget.MOREMONSTER,
				new GoalDesc("[984015]在一局乐跑中击飞更多的[-][e43600]怪物[-][984015]！[-]", "击飞怪物个数")
			},
			{
				QinZiGameTarget.MORENUMBER,
				new GoalDesc("[984015]在一局乐跑中拾取更多的[-][e43600]数字[-][984015]！[-]", "数字个数")
			}
		};
		GoalIconMap = new Dictionary<QinZiGameTarget, string>
		{
			{
				QinZiGameTarget.HIGHERSCORE,
				"ICON_Fraction"
			},
			{
				QinZiGameTarget.MORECOINS,
				"Store_Gold"
			},
			{
				QinZiGameTarget.MOREFRUIT,
				"Icon_Fruit"
			},
			{
				QinZiGameTarget.MOREMONSTER,
				"Icon_Hen"
			},
			{
				QinZiGameTarget.MORENUMBER,
				"Icon_NO."
			}
		};
		IsChildWinAbideMap = new Dictionary<bool, string>
		{
			{
				true,
				"爸爸妈妈也要按照约定完成孩子抽中的奖励内容！"
			},
			{
				false,
				"小盆友们一定要完成爸爸妈妈抽中的奖励内容哦！"
			}
		};
		WitchPlayDesMap = new Dictionary<bool, GoalDescUp>
		{
			{
				true,
				new GoalDescUp("宝贝\n  进行乐跑！", "爸爸妈妈帮宝贝选择一个角色")
			},
			{
				false,
				new GoalDescUp("爸爸或妈妈\n  进行乐跑！", "宝贝帮爸爸妈妈选择一个角色")
			}
		};
		RuleDesc = "[137656]1.在这里，爸爸妈妈和宝贝能一起快乐地进行乐跑。\r\n2.根据提示，爸爸妈妈和宝贝各进行一局乐跑。\r\n3.根据成绩决定胜负（若成绩相同时，用时更短的获胜），获胜的人能转一次[-][eb5d00]奖励转盘[-][137656]。\r\n4.希望爸爸妈妈和宝贝能够[-][eb5d00]遵守约定[-][137656]，一起完成奖励的内容。要努力赢过爸爸妈妈才行哦！[-]";
	}
}
