/*
 * Manages the level box columns and the shared box tip popup. InitShow hands this panel to every
 * column, ClearBoxColumn deletes boxes from a given column onward, and the open, unlock and
 * auto-open calls all go through one lazily created tip. Every frame it also shows a network tip
 * while the server time tick is off.
 */
using UnityEngine;

public class BoxPanelLogic : MonoBehaviour
{
	/// <summary>
	/// 宝箱列信息.
	/// </summary>
	public LevelBoxColumnView[] BoxColumn;
	private CheckLevelBoxTip _checkLevelBoxTipObj;
	[SerializeField]
	private GameObject needNetTip;
	/// <summary>
	/// 初始化，在进入关卡模式时使用.
	/// </summary>
	public void InitShow()
	{
		//初始化.
		for(int i = 0; i < BoxColumn.Length; i++)
		{
			// Each column keeps a reference to this panel and calls back into it, for example
			// through ShowOpenBoxPop.
			BoxColumn[i].Init(this);
		}
	}
	/// <summary>
	/// 清除之前数据，及管理打开箱子后会替换位置的箱子.
	/// </summary>
	/// <param name="_index">Index.</param>
	public void ClearBoxColumn(int _index = 0)
	{
		// Starts at _index, so the default of 0 clears every column; null slots are skipped.
		for(int i = _index; i < BoxColumn.Length; i++)
		{
			if(null != BoxColumn[i])
			{
				BoxColumn[i].DeleteBox ();
			}
		}
	}
	private CheckLevelBoxTip checkLevelBoxTipObj
	{
		get
		{
			// The tip is registered only once, but Init runs on every access so it always points
			// back at this panel.
			if(null == _checkLevelBoxTipObj)
			{
				_checkLevelBoxTipObj = PopPackageLogic.m_pIns.RegistTip<CheckLevelBoxTip>("CheckLevelBoxTip");
			}
			_checkLevelBoxTipObj.Init(this);
			return _checkLevelBoxTipObj;
		}
	}
	/// <summary>
	/// 打开箱子弹窗.
	/// </summary>
	/// <param name="_data">Data.</param>
	public void ShowOpenBoxPop(LevelBoxColumnView _data)
	{
		checkLevelBoxTipObj.Show(_data);
	}
	public void AutoUnlockBox()
	{
		checkLevelBoxTipObj.Invoke_StartTimingBtn ();
	}
	public void AutoOpenBox()
	{
		checkLevelBoxTipObj.Invoke_OpenImmediately ();
	}
	public BoxData GetLevelBoxData(BOX_INDEX_TYPE _index)
	{
		// Returns the data of the first column whose CurIndex matches, or null when none does.
		for(int i = 0; i < BoxColumn.Length; i++)
		{
			if(BoxColumn[i].CurIndex == _index)
			{
				return BoxColumn[i].Data;
			}
		}
		return null;
	}

	void Update()
	{
		// Outside the tutorial the tip mirrors the tick state and the guide finger is hidden on
		// every frame that the tick is off; during the tutorial the tip stays hidden.
		if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			needNetTip.SetActive(!Singleton<ServerTimeManager>.Instance.TickEnable);
			if ( !Singleton<ServerTimeManager>.Instance.TickEnable )
			{
				LevelChoicePanelLogic.m_pIns.CurFingerRootManager.HideFinger();
			}
		}
		else
		{
			needNetTip.SetActive(false);
		}
	}
}
