/*
 * Single-instance holder for the NPC's HP bar in the PK screen. The sprite comes lazily from
 * MainPanelLogic. Each update scales the bar's parent by distance-like input and eases it toward
 * the NPC's screen position. showHP tracks visibility, so hiding and showing only touch the object
 * on a change.
 */
using UnityEngine;

public class NPCViewLogic : MonoBehaviour 
{
	public static NPCViewLogic m_pIns;
	UISprite hpSprite = null;
	public UISprite HPSprite
	{
		get
		{
			if(null == hpSprite)
			{
				hpSprite = MainPanelLogic.m_pIns.HPSprite;
			}
			return hpSprite;
		}
	}
	
	private static float HPMaxScale = 1.0f;
	private static float HPMinScale = 0.2f;
	
	private bool showHP = true;
	
	void Awake()
	{
		m_pIns = this;
	}
	
	/// <summary>
	/// Projects the world point through the main camera, flattens z, and maps it into the UI
	/// camera's world. Lerping 30% per call smooths the bar's movement.
	/// </summary>
	public void SetHPPos(Vector3 _pos)
	{
		Vector3 tPos = Camera.main.WorldToScreenPoint(_pos);
		
		tPos.z = 0;
		
		Vector3 wPos = UICamera.currentCamera.ScreenToWorldPoint(tPos);
		
		HPSprite.transform.parent.position = Vector3.Lerp(HPSprite.transform.parent.position, new Vector3(wPos.x, wPos.y, 0), 0.3f);
	}
	
	
	public void ShowHP(float _value)
	{
		if(_value != 0)
		{
			HPSprite.SetValue(_value);
		}
		else
			HideHP();
	}
	
	public void UpdateNPCHP(float _value, Vector3 _pos)
	{
		// 10/_value clamped to 0.2..1: 20 gives 0.5, 5 gives 1, 100 gives 0.2, and 0 divides to
		// infinity and so gives 1. This never re-shows a hidden bar; ShowHPObj does that.
		if(_value < 0 )
			HideHP();
		else
		{
			float tScale = 10.0f / _value;
			
			if(tScale >= HPMaxScale )
			{
				tScale = HPMaxScale;
			}
			else if( tScale <= HPMinScale )
			{
				tScale = HPMinScale;
			}
			
			HPSprite.transform.parent.localScale = new Vector3(tScale, tScale, tScale);
			
			SetHPPos(_pos);
		}
	}
	
	public void HideHP()
	{
		
		if(showHP)
		{
			HPSprite.transform.parent.gameObject.SetActive(false);
			showHP = false;
			
		}
	}
	
	public void ShowHPObj()
	{
		// The bar is re-shown only if PKProgressbar allows PK HP display.
		if(!showHP && PKProgressbar.m_pIns.CouldShowPKHP)
		{
			HPSprite.transform.parent.gameObject.SetActive(true);
			showHP = true;
		}
	}
}
