// 服装（商品）评级，ExMethod 用它对应评级图标
public enum ECommdityRanking
{
	SS,
	S,
	A,
	B,
	C
}
