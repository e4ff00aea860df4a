/// <summary>
/// Ingredient kinds: None is 0 and the ten ingredients run 1 to 10. ChipType repeats the same ten,
/// in the same order, from 601.
/// </summary>
public enum CK_Material
{
	[EnumDesc("None")]
	None =0,
	[EnumDesc("蔬菜")]
	Veget,
	[EnumDesc("肉类")]
	Meat,
	[EnumDesc("鸡蛋")]
	Egg,
	[EnumDesc("牛奶")]
	Milk,
	[EnumDesc("鸡腿")]
	Chicken,
	[EnumDesc("水果")]
	Fruit,
	[EnumDesc("鱼")]
	Fish,
	[EnumDesc("大龙虾")]
	Lobster,
	[EnumDesc("火鸡")]
	Turkey,
	[EnumDesc("顶级牛肉")]
	Beef,
}
