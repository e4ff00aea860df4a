/// <summary>
/// Lottery item kinds counting from None = 0 up to IPHealHP = 13.
/// </summary>
public enum LotteryItemType
{
    None,
    ScoreAdd,
    CoinAdd,
    Revive,
    Gem,
    SmallCoin,
    BigCoin,
    Again,
    IBPlane,
    IBDash,
    IBMoreHP,
    IPDash,
    IPShield,
    IPHealHP
}
