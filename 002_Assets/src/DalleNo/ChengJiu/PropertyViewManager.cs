/*
 * Shows a hero's properties, with HP drawn as a row of heart sprites and each other property as a
 * PropertyViewItem. Rows are created on first need and cached in ItemMap by property id, then
 * shown, refreshed or hidden on later calls. Start must run before the first ShowProInfo, because
 * it sets the parent the new rows are added to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

public class PropertyViewManager : MonoBehaviour {
	public UIGrid UIGridObj;
	private GameObject father;
	public PropertyViewItem ProViewItem;
	[SerializeField]
	private UISprite[] hpHeartSpr;
	/// <summary>
	/// Rows are never removed, only hidden, so one row per property id is reused across heroes.
	/// </summary>
	public Dictionary<int, PropertyViewItem> ItemMap = new Dictionary<int, PropertyViewItem> ();

	void Start () {
		father = UIGridObj.gameObject;
	}

	public void ShowProInfo(int _heroType,bool _showFoodEff = false)
	{
		NewRoleConfig _info = GameRunningData.m_pIns.LoadedHeroInfoMap [_heroType].NewRolePropertyConfigInfoObj;
		RoleRunningInfoBase _runningInfo = GameRunningData.m_pIns.LoadedHeroInfoMap [_heroType].RoleRunningInfoObj;
		IList<NewRoleProperty> _roleLst = RolePropertyManager.m_pIns.NewRolePropertyMap [_heroType];
		IDictionary<int, float> _curInfoMap =  RolePropertyManager.m_pIns.GetHeroPropertyLevelMap (_heroType);

		// All rows are hidden first, so properties missing from this hero's map stay hidden.
		foreach (KeyValuePair<int, PropertyViewItem> _item in ItemMap) {
			_item.Value.gameObject.SetActive (false);
		}

		foreach (KeyValuePair<int, float> _item in _curInfoMap) {
			if (_item.Key == RolePropertyType.HP) {
				updateHP(_heroType);
				continue;
			}

			// A newly created row always goes through Init, even when _showFoodEff is true.
			if (!ItemMap.ContainsKey (_item.Key)) {
				GameObject _obj = NGUITools.AddChild (father, ProViewItem.gameObject);
				PropertyViewItem _proItem = _obj.GetComponent<PropertyViewItem> ();
				_proItem.Init (_roleLst, _runningInfo, _item.Key,_heroType);
				ItemMap.Add (_item.Key, _proItem);
			}
			else
			{
				if( _showFoodEff )
					ItemMap[_item.Key].ShowFoodEffect(_roleLst, _runningInfo, _item.Key,_heroType);
				else
					ItemMap[_item.Key].Init(_roleLst, _runningInfo, _item.Key,_heroType);
			}
			ItemMap [_item.Key].gameObject.SetActive (true);
			// Reparenting and resetting the scale keep the row under the grid at unit size.
			ItemMap [_item.Key].transform.parent = UIGridObj.transform;
			ItemMap [_item.Key].transform.localScale = Vector3.one;
		}

		// Asks the grid to lay out the rows that are now visible.
		UIGridObj.repositionNow = true;
	}

	private void updateHP(int _heroType)
	{
		// Hearts up to the HP value at the hero's current max level are visible, and those below
		// the current HP are filled. With a max value of 5, a current value of 3 and 8 sprites,
		// five hearts show and three of them are filled.
		int _curHpLevel = RolePropertyManager.m_pIns.GetCurMaxRoleLevel (_heroType);
		float _curHp = RolePropertyManager.m_pIns.GetHeroPropertyLevelMap (_heroType)[RolePropertyType.HP];
		float _Hp = RolePropertyManager.m_pIns.GetHeroPropertyLevelMapByLevel(_heroType, _curHpLevel)[RolePropertyType.HP];
		for( int i = 0; i < hpHeartSpr.Length; ++i)
		{
			hpHeartSpr[i].gameObject.SetActive( i < _Hp );
			hpHeartSpr[i].spriteName = i < _curHp ? "Icon_Blood1" : "pic_NoBlood";
		}
	}
}
