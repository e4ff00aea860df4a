/// <summary>
/// Incentive video ad ids start at AdvGold1000 = 1 and count up, so HomeBoxAdv is 17.
/// </summary>
public enum IncentiveVideoAdvId
{
	AdvGold1000 = 1,
	AdvGem5,
	IPDash,
	Revive,
	IPShield,
	IPHeal,
	EveryDayAward,
	PrewarVideoAdv,
	StartGameAdv,
	Dream,
	Love,
	Extremity,
	HP,
	Coinx2,
	Scorex2,
	AnswerBtnAdv,
	HomeBoxAdv
}
