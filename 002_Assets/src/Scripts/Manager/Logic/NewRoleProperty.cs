// 角色某一等级的属性（CSV/<角色>Property 的一行，列序同属性顺序）与升到下一级的花费
public class NewRoleProperty : IClassInit<NewRoleProperty>
{
	public int Level { get; set; }
	public int Hp { get; set; }
	public int Attack { get; set; }
	public float ScoreBuff { get; set; }
	public float CoinBuff { get; set; }
	public float ScoreRatingTimes { get; set; }
	public ChipType UpgradeCurrencyType { get; set; }
	public int UpgradeCurrencyNeed { get; set; }

	public NewRoleProperty Init(string _param)
	{
		// Uses the same column parsing as the other role tables: a plain comma split, so values
		// cannot contain commas, and it returns the filled instance.
		CSVTools.ParseData(this, _param.Split(','));
		return this;
	}
}
