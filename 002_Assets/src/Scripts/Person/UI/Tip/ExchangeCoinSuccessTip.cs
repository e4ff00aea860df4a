using UnityEngine;

/// <summary>
/// 兑换金币成功提示框
/// </summary>
public class ExchangeCoinSuccessTip : MonoBehaviour
{
	[SerializeField]
	private UISprite[] coinIconArr;	//金币图标列表
	[SerializeField]
	private UILabel coinNumTxt;		//金币数量文字
	private PopPackageLogic curPopPackageLogic;

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="_popPackageLogic">Pop package logic.</param>
	public void Init(PopPackageLogic _popPackageLogic)
	{
		// Must run before Invoke_CloseExchangeSuccessPanel, which closes through this reference.
		curPopPackageLogic = _popPackageLogic;
	}

	/// <summary>
	/// 初始化并显示兑换成功
	/// </summary>
	/// <param name="_index">Index.</param>
	/// <param name="_value">Value.</param>
	public void ExchangeSuccess(int _index, int _value)
	{
		gameObject.SetActive(true);
		// All icons are hidden first so that only the one at _index is visible. _index must be a
		// valid index into coinIconArr.
		for (int i = 0; i < coinIconArr.Length; i++)
		{
			coinIconArr[i].gameObject.SetActive(false);
		}
		coinIconArr[_index].gameObject.SetActive(true);
		coinNumTxt.SetText("金币X" + _value);

		MainPanelLogic.m_pIns.RefreshLockBtn();

	}

	/// <summary>
	/// 调用关闭成功界面
	/// </summary>
	public void Invoke_CloseExchangeSuccessPanel()
	{
		gameObject.SetActive(false);
		curPopPackageLogic.Invoke_CloseExchangeSuccessPanel();
	}
}
