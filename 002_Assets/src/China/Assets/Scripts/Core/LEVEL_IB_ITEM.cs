/// <summary>
/// Three EX_ items for HP, score and coin, each carrying an EnumDesc attribute with its description
/// text.
/// </summary>
public enum LEVEL_IB_ITEM
{
	[EnumDesc("血量加成")]
	EX_HP,
	[EnumDesc("分数加成")]
	EX_SCORE,
	[EnumDesc("金币加成")]
	EX_COIN
}
