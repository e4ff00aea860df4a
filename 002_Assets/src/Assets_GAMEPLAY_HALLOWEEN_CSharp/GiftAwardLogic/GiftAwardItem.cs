/*
 * One reward slot. Init shows the chip as "description X count" with its icon, and shows
 * foodMenuBG only for food-menu chips when that sprite is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftAwardItem : MonoBehaviour 
{
    private GiftAwardLogic manager;

    [SerializeField]
	private UISprite icon;
	
    [SerializeField]
	private UILabel descAndCountTxt;
	
    [SerializeField]
	private UISprite foodMenuBG;
	
	public  void Init (GiftAwardLogic _manager, KeyValuePair<ChipType,int> _kv)
    {
        manager = _manager;

		descAndCountTxt.SetText (_kv.Key.GetDesc () + "X" + _kv.Value.ToString()); 

        MailAwardIconTools.m_pIns.SetSprite (ref icon, _kv.Key, ATTACHICON_TYPE.MAIN);
		if (null != foodMenuBG) 
        {
            foodMenuBG.gameObject.SetActive(false);
			if( _kv.Key.IsFoodMenu() )
            {
                foodMenuBG.gameObject.SetActive(true);
            }
		}
	}
    
	/// <summary>
	/// Any disable, including deactivating a parent, hands the slot back to the owning
	/// GiftAwardLogic cache for reuse.
	/// </summary>
	private void OnDisable()
	{
        if (manager != null)
        {
            manager.Recycle(this);
        }
	}
}
