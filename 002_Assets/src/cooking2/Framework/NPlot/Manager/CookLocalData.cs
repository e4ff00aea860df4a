// 烹饪的本地记录：首次做菜（必出完美）与上次选的菜谱
public class CookLocalData
{
	public bool FirstCreateFood
	{
		// Defaults to true, so a fresh save counts as the first time until something stores false.
		get { return LocalInfoLogic.m_pIns.GetBool("FirstCreateFood", true); }
		set { LocalInfoLogic.m_pIns.SetBool("FirstCreateFood", value); }
	}

	public CK_MenuType LastCookMenuNum
	{
		// Stored as the enum's int value; with nothing saved it reads as MeatBall.
		get { return (CK_MenuType)LocalInfoLogic.m_pIns.GetInt("LastCookMenuNum", (int)CK_MenuType.MeatBall); }
		set { LocalInfoLogic.m_pIns.SetInt("LastCookMenuNum", (int)value); }
	}
}
