/*
 * Singleton HUD panel that pools progress bars by ProgressType, moving them between
 * AttachedItemLst (parented under the grid and active) and UntachedItemLst (unparented and
 * inactive). Integer item types are translated through SettingMap, where several item types share
 * one bar type and so share one bar. Attaching shows the grid's parent, detaching the last bar
 * hides it, and each change asks the grid to reposition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;

public class ProgressManager : BaseWin
{
	public static ProgressManager m_pIns = null;
	public UIGrid UIGridObj;

	private GameObject father;

	public List<ProgressItem> AttachedItemLst;

	[HideInInspector]
	public List<ProgressItem> UntachedItemLst;

	/// <summary>
	/// Maps item type to bar type; for example, IPShield and ICPShield both map to PShield.
	/// </summary>
	private IDictionary<int, ProgressType> SettingMap;

	public ProgressManager()
	{
		UntachedItemLst = new List<ProgressItem>();
		SettingMap = new Dictionary<int, ProgressType>
		{
			{
				ItemType.IBDash,
				ProgressType.BDash
			},
			{
				ItemType.IBPlane,
				ProgressType.BPaperPlane
			},
			{
				ItemType.IPShield,
				ProgressType.PShield
			},
			{
				ItemType.ICPShield,
				ProgressType.PShield
			},
			{
				ItemType.ICPJump,
				ProgressType.CPJump
			},
			{
				ItemType.IPJump,
				ProgressType.CPJump
			},
			{
				ItemType.ICPMagnet,
				ProgressType.CPMagnet
			},
			{
				ItemType.ICPPlane,
				ProgressType.CPPaperPlane
			},
			{
				ItemType.IPDash,
				ProgressType.Dash
			},
			{
				ItemType.ICPDash,
				ProgressType.Dash
			},
			{
				ItemType.ICPTitanDrug,
				ProgressType.Titan
			},
			{
				ItemType.ICPLightning,
				ProgressType.Lightning
			}
		};
	}

	private void Awake()
	{
		m_pIns = this;
		// father must be set before Reset, because DetachChild walks its children.
		father = UIGridObj.gameObject;
		Reset();
	}

	public void Reset()
	{
		Show(true);
		detachAll();
	}

	private void detachAll()
	{
		for (int i = 0; i < AttachedItemLst.Count; i--, i++)
		{
			ProgressItem pi = AttachedItemLst[i];
			DetachChild(pi);
		}
	}

	private ProgressItem getProgressItem(IList<ProgressItem> _lst, ProgressType _pt)
	{
		for (int i = 0; i < _lst.Count; i++)
		{
			if (_lst[i].PT == _pt)
			{
				return _lst[i];
			}
		}
		return null;
	}

	public ProgressItem AttachChild(ProgressType _pt)
	{
		bool flag = false;
		ProgressItem progressItem = getProgressItem(AttachedItemLst, _pt);
		// A bar that is already attached for this type is reused and restarted rather than
		// duplicated.
		if (null == progressItem)
		{
			flag = true;
			progressItem = getProgressItem(UntachedItemLst, _pt);
			if (progressItem == null)
			{
				// Reached when the type's bar is in neither list.
				MyDebug.LogError("Can Not Find ProgressItem");
				return null;
			}
		}
		if (flag)
		{
			AttachedItemLst.Add(progressItem);
			UntachedItemLst.Remove(progressItem);
		}
		// Setting parent keeps the world transform, so the scale is reset to one afterwards.
		progressItem.transform.parent = UIGridObj.transform;
		progressItem.transform.localScale = Vector3.one;
		progressItem.gameObject.SetActive(true);
		// 0 shows a full slider, since ProgressItem inverts the value.
		progressItem.SetValue(0f);
		UIGridObj.repositionNow = true;
		if (AttachedItemLst.Count != 0)
		{
			father.transform.parent.gameObject.SetActive(true);
		}
		return progressItem;
	}

	public ProgressItem AttachChild(int _itemType)
	{
		ProgressType pT = MapIT2PT(_itemType);
		if (pT == ProgressType.None)
		{
			return null;
		}
		return AttachChild(pT);
	}

	public ProgressItem AttachChild(ProgressItem _pi)
	{
		return AttachChild(_pi.PT);
	}

	public void DetachChild(ProgressType _pt)
	{
		// Finds the bar among the grid's children, so a bar not parented there is not detached;
		// only the first match is moved.
		for (int i = 0; i < father.transform.childCount; i++)
		{
			ProgressItem component = father.transform.GetChild(i).GetComponent<ProgressItem>();
			ProgressType pT = component.PT;
			if (pT == _pt)
			{
				AttachedItemLst.Remove(component);
				UntachedItemLst.Add(component);
				component.transform.parent = null;
				component.gameObject.SetActive(false);
				break;
			}
		}
		UIGridObj.repositionNow = true;
		if (AttachedItemLst.Count == 0)
		{
			father.transform.parent.gameObject.SetActive(false);
		}
	}

	public void DetachChild(int _itemType)
	{
		ProgressType pT = MapIT2PT(_itemType);
		if (pT == ProgressType.None)
		{
			return;
		}
		DetachChild(pT);
	}

	public void DetachChild(ProgressItem _pi)
	{
		DetachChild(_pi.PT);
	}

	/// <summary>
	/// Falls back to ProgressType.None, which both int overloads treat as having no bar.
	/// </summary>
	private ProgressType MapIT2PT(int _itemType)
	{
		return SettingMap.GetValueByKey(_itemType, ProgressType.None);
	}

	public void Show(bool _show)
	{
		base.gameObject.SetActive(_show);
	}
}
