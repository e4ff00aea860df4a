using UnityEngine;

/// <summary>
/// 投诉举报提示框
/// </summary>
public class ComplainTip : MonoBehaviour
{
	/// <summary>
	/// 显示或隐藏
	/// </summary>
	/// <param name="_state">If set to <c>true</c> state.</param>
	public void Show(bool _state)
	{
		// Show(false) does the same as Invoke_Close; Invoke_Close is the version for a button.
		gameObject.SetActive(_state);
	}

	/// <summary>
	/// 关闭提示
	/// </summary>
	public void Invoke_Close()
	{
		gameObject.SetActive(false);
	}
}
