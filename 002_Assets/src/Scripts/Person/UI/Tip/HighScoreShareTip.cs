using System;
using UnityEngine;

/// <summary>
/// 最高分分享提示框
/// </summary>
public class HighScoreShareTip : MonoBehaviour
{
	[SerializeField]
	private GameObject[] shareBtnArr;	//分享按钮
	[SerializeField]
	private GameObject[] sharePanelRoleIconArr;	//角色头像图标列表
	[SerializeField]
	private GameObject[] titleShareParObj;		//分享父预设列表
	[SerializeField]
	private UILabel highScoreTxt;				//最高分文字
	[SerializeField]
	private GameObject qzADObj;					//沁子广告

	private enum SHARE_INDEX
	{
		/// <summary>
		/// Values start at 1, so bit 0 of the share code is never tested. Button i maps to bit i+1.
		/// </summary>
		WX = 1,
		PYQ,
		SINA,
		QZONE,
		TXWB,
	}

	private bool isOpen(int _switch, SHARE_INDEX _index)
	{
		// Example: a share code of 6 (binary 110) sets bits 1 and 2, which turns on WX and PYQ.
		return ((_switch & (1 << (int)_index)) != 0);
	}

	private void shareBtnsInit(int _shareCode)
	{
		// Only five share types exist; extra buttons are logged as an error but still processed.
		if (shareBtnArr.Length > Enum.GetNames(typeof(SHARE_INDEX)).Length)
		{
			Debug.LogError("Share Type Error!!");
		}

		int cnt = 0;
		for (int i = 0; i < shareBtnArr.Length; i++)
		{
			var _result = isOpen(_shareCode, (SHARE_INDEX)(i + 1));
			shareBtnArr[i].SetActive(_result);
			if (_result)
			{
				// Visible buttons are packed left to right 102 units apart. The third visible one
				// sits at x = -157 + 2*102 = 47.
				shareBtnArr[i].transform.localPosition = new Vector3(-157f + cnt * 102, -183f, 0);
				cnt++;
			}
		}
	}

	/// <summary>
	/// 显示分享界面
	/// </summary>
	/// <param name="_roleType">Role type.</param>
	/// <param name="_highScore">High score.</param>
	/// <param name="_isQinZiMode">If set to <c>true</c> is qin zi mode.</param>
	/// <param name="_newHisRecord">If set to <c>true</c> new his record.</param>
	/// <param name="_toDayBestScore">If set to <c>true</c> to day best score.</param>
	public void ShareHighScorePanelShow(int _roleType, int _highScore, int _shareCode, bool _isQinZiMode, bool _newHisRecord, bool _toDayBestScore)
	{
        qzADObj.SetActive(false);

		shareBtnsInit(_shareCode);

		highScoreTxt.gameObject.SetActive(false);
		for (int i = 0; i < sharePanelRoleIconArr.Length; ++i)
		{
			sharePanelRoleIconArr[i].SetActive(false);
		}
		// _roleType is 1-based, so role 1 uses element 0.
		sharePanelRoleIconArr[_roleType - 1].SetActive(true);

		for (int i = 0; i < titleShareParObj.Length; ++i)
		{
			titleShareParObj[i].SetActive(false);
		}

		// In QinZi mode only the ad is shown, and the method returns before the score label and
		// this object are activated.
		if (_isQinZiMode)
		{
			qzADObj.SetActive(true);
			return;
		}
		// A new record takes priority over today's best. Title index 2 is the new record, 1 is
		// today's best, and 0 is used otherwise.
		if (_newHisRecord)
		{
			titleShareParObj[2].SetActive(true);
		}
		else if (_toDayBestScore)
		{
			titleShareParObj[1].SetActive(true);
		}
		else
		{
			titleShareParObj[0].SetActive(true);
		}

		highScoreTxt.gameObject.SetActive(true);
		highScoreTxt.SetText(_highScore);

		gameObject.SetActive(true);
	}

	/// <summary>
	/// 隐藏分享界面
	/// </summary>
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 关闭分享提示框
	/// </summary>
	public void Invoke_CloseSharePanel()
	{
		SoundController.m_pIns.PlaySoundByName("Button");
		gameObject.SetActive(false);
	}
}
