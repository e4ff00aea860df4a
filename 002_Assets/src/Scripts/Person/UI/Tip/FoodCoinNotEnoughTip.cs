using UnityEngine;

/// <summary>
/// 萝卜币不足提示框
/// </summary>
public class FoodCoinNotEnoughTip : MonoBehaviour
{	
	/// <summary>
	/// 显示提示
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 关闭提示
	/// </summary>
	public void Inovke_Close()
	{
		gameObject.SetActive(false);
	}
}
