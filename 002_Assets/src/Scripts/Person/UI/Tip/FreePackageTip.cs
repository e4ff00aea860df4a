using UnityEngine;

/// <summary>
/// 免费礼包提示
/// </summary>
public class FreePackageTip : MonoBehaviour
{
	private PopPackageLogic popPackageLogic;
	[SerializeField]
	private TweenScale freeTween;
	public GameObject[] FreePackageGet;

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="_popPackageLogic">Pop package logic.</param>
	public void Init(PopPackageLogic _popPackageLogic)
	{
		popPackageLogic = _popPackageLogic;
		// Set replaces any earlier handler, so repeated Init calls do not add more refresh
		// callbacks.
		EventDelegate.Set(freeTween.onFinished, () => { popPackageLogic.CallBack_RefreshUI(gameObject); });
	}

	/// <summary>
	/// 显示提示
	/// </summary>
	/// <param name="_state">If set to <c>true</c> state.</param>
	public void Show(bool _state)
	{
		gameObject.SetActive(_state);
		if (_state)
		{
			freeTween.ResetToBeginning();
			freeTween.PlayForward();
		}
	}

	/// <summary>
	/// 关闭免费礼包领取提示
	/// </summary>
	public void Invoke_CloseFreePackage()
	{
		
	}

	/// <summary>
	/// 调用购买免费礼包
	/// </summary>
	public void Invoke_BuyFreePackage()
	{

	}

	/// <summary>
	/// 领取免费礼包
	/// </summary>
	public void GetFreePackage()
	{
		ShowPackageGet(false);
		freeTween.ResetToBeginning();
		freeTween.PlayForward();
	}

	/// <summary>
	/// 是否显示已领取免费礼包
	/// </summary>
	/// <param name="_state">If set to <c>true</c> state.</param>
	public void ShowPackageGet(bool _state)
	{
		// Element 0 is shown when claimed is true, element 1 otherwise. The array needs at least
		// two entries.
		FreePackageGet[0].SetActive(_state);
		FreePackageGet[1].SetActive(!_state);
	}
}
