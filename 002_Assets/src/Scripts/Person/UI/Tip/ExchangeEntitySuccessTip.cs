using UnityEngine;

/// <summary>
/// 兑换实物成功提示框
/// </summary>
public class ExchangeEntitySuccessTip : MonoBehaviour
{
	[SerializeField]
	private UISprite awardSpr;			//奖品物品的图标
	[SerializeField]
	private UILabel awardNameTxt;		//奖品物品名称文字
	[SerializeField]
	private UILabel awardCountTxt;		//奖品物品数量文字
	private LanternShopPanelLogic lanternShopPanel;		//共用的灯笼商店界面

	/// <summary>
	/// 初始化显示
	/// </summary>
	/// <param name="_entityType"></param>
	public void InitShow(ChipType _entityType)
	{
		gameObject.SetActive(true);
		MailAwardIconTools.m_pIns.SetSprite(ref awardSpr, _entityType, ATTACHICON_TYPE.PK_AWARD);
		awardNameTxt.SetText(_entityType.GetDesc());
		awardCountTxt.SetText("x1");
	}

	/// <summary>
	/// 按钮关闭提示框
	/// </summary>
	public void Invoke_ClosePop()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 按钮跳转邮箱
	/// </summary>
	public void Invoke_GotoMail()
	{
		// InitCurPanel must have run first. The shop handles the mail jump, then this tip hides.
		lanternShopPanel.Invoke_GotoMail();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 初始化兑换成功提示框
	/// </summary>
	/// <param name="_lanternShopPanel">Lantern shop panel.</param>
	public void InitCurPanel(LanternShopPanelLogic _lanternShopPanel)
	{
		lanternShopPanel = _lanternShopPanel;
	}
}
