// 角色配置（CSV/NewRoleConfig 的一行，列序同属性顺序）：角色碎片、碎片购买价、解锁条件
public class NewRoleConfig : IClassInit<NewRoleConfig>
{
	public int HeroType { get; set; }
	public string Name { get; set; }
	public StudyItemType RoleChip { get; set; }
	public int ChipCountNeed { get; set; }
	public ChipType ChipPurchaseType { get; set; }
	public int ChipPurchasePrice { get; set; }
	public ChipType UnlockCondition { get; set; }
	public int UnlockNum { get; set; }

	public NewRoleConfig Init(string _param)
	{
		// ParseData fills this instance from the split columns and Init returns it, so creating
		// and parsing a row can be chained. The row is split on every comma, so no value can
		// contain one.
		CSVTools.ParseData(this, _param.Split(','));
		return this;
	}
}
