using UnityEngine;

/// <summary>
/// 兑换奖励失败提示框
/// </summary>
public class ExchangeAwardFailTip : MonoBehaviour
{
	[SerializeField]
	private UILabel tipTxt;		//提示文字

	/// <summary>
	/// 显示提示
	/// </summary>
	/// <param name="_desc">描述</param>
	public void ShowExPanel(string _desc = "")
	{
		gameObject.SetActive(true);
		// A null or empty description falls back to the default not-enough-radishes text.
		if (string.IsNullOrEmpty(_desc))
		{
			tipTxt.SetText("您的小萝卜不够啦~");
		}
		else
		{
			tipTxt.SetText(_desc);
		}
	}

	/// <summary>
	/// 关闭
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 按钮关闭提示
	/// </summary>
	public void Invoke_CloseExPanel()
	{
		Close();
	}
}
