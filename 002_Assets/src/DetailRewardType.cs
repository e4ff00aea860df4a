/// <summary>
/// None is 0, the coin sizes are 1 to 4 and the gem sizes 5 to 8 (each largest first), then the CP
/// items are 9 to 12 and Lottery is 13.
/// </summary>
public enum DetailRewardType
{
	None = 0,
	BigBigBigCoin = 1,
	BigBigCoin,
	BigCoin,
	Coin,
	BigBigBigGem,
	BigBigGem,
	BigGem,
	Gem,
	CPDash,
	CPMagnet,
	CPHealHP,
	CPPlane,
	Lottery,
}
