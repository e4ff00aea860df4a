/*
 * Shows a cloth-exchange success tip built from the cloth data for a hero and cloth type. On close
 * it refreshes the buttons of whichever rank-detail panel is current and fires a registered
 * callback once. Enabling the object marks billing for refresh, and disabling it performs that
 * refresh unless the VIP panel is showing.
 */
using System;
using UnityEngine;

/// <summary>
/// 兑换套装成功提示框
/// </summary>
public class ExchangeClothSuccessTip : MonoBehaviour
{
	[SerializeField]
	private UISprite roleClothIcon;		//角色套装图标
	[SerializeField]
	private UILabel suitNameTxt;		//套装名称文字
	[SerializeField]
	private UILabel suitTitleTxt;		//特殊效果（标题）文字
	[SerializeField]
	private UILabel suitDescTxt;		//特殊效果（详情）文字
	[SerializeField]
	private UILabel descTxt;            //套装 or 翅膀
	private int role;
	private CLOTH_INDEX_TYPE type;
	private bool isDress;
	/// <summary>
	/// Set by RegistCallback together with role, type and isDress, and cleared after its single
	/// call on close.
	/// </summary>
	private Action<int,CLOTH_INDEX_TYPE,bool> callbackWhenClosed;
	private bool needFreshBilling;

	/// <summary>
	/// 初始化套装兑换胜利显示信息
	/// </summary>
	/// <param name="_heroType"></param>
	/// <param name="_clothType"></param>
	public void InitAndShow(int _heroType, CLOTH_INDEX_TYPE _clothType)
	{
		gameObject.SetActive(true);
		Cloth cloth = Singleton<ClothInfo>.Instance.GetClothInfo(_heroType, _clothType);
		// The sprite name is "Big_" plus the cloth type's name, so a type Foo gives "Big_Foo".
		roleClothIcon.spriteName = "Big_" + cloth.ClothType.ToString();
		suitNameTxt.SetText(cloth.ClothName);
		suitDescTxt.SetText(cloth.ClothDesc);
		suitTitleTxt.SetText("特殊效果:");
		IsInited = true;
	}

	/// <summary>
	/// 是否初始化
	/// </summary>
	/// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
	public bool IsInited { get; private set; }

	/// <summary>
	/// 关闭
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
		IsInited = false;
	}

	/// <summary>
	/// 调用关闭界面
	/// </summary>
	public void Invoke_CloseGetClothesSuccessPanel()
	{
		if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
		{
			RankDetailPanel.m_pIns.RefreshBtnShow();
		}
		else if (UILogic.m_pIns.CurPanelName == PANEL_NAME.FUNNYRANKDETAIL_PANEL)
		{
			FunnyRankDetailPanel.m_pIns.RefreshBtnShow();
		}
		SoundController.m_pIns.PlaySoundByName("Button");
		Close();

        if (callbackWhenClosed != null)
        {
            // Cleared after use, so one registration fires at most once.
            callbackWhenClosed(role, type, isDress);
            callbackWhenClosed = null;
        }
	}

	public void RegistCallback(int _role, CLOTH_INDEX_TYPE _type, bool _isDress, Action<int, CLOTH_INDEX_TYPE, bool> _callback)
	{
		role = _role;
		type = _type;
		isDress = _isDress;
		callbackWhenClosed = _callback;
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		// Cleared before deactivating so that this setup hide does not trigger a billing refresh
		// in OnDisable.
		needFreshBilling = false;
		gameObject.SetActive(false);
		IsInited = false;
	}

	private void OnEnable()
	{
		needFreshBilling = true;
	}

	private void OnDisable()
	{
		// The refresh is skipped while the VIP panel is active, and the flag then stays set until
		// the next enable.
		if(VipSystemPanelLogic.m_pIns == null || !VipSystemPanelLogic.m_pIns.gameObject.activeSelf)
		{
			if (needFreshBilling)
			{
				needFreshBilling = false;
				MainPanelLogic.m_pIns.RefreshBilling();
			}
		}
	}
}
