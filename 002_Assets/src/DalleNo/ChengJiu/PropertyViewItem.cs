/*
 * Fills one property row with its icon, name, current value, next-level value and a slider. Init
 * shows the level values with the hero's food bonus added, and ShowFoodEffect reuses the same row
 * to show only the food bonus against its configured limit. The level for both comes from the HP
 * property's current level, capped at the count of _roleLst.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

public class PropertyViewItem : MonoBehaviour {
	public UISprite Icon;
	public NGUISlider ProgressSlider;
	public UILabel NameTxt;
	public UILabel CurValueTxt;
	public UILabel NextValueTxt;
	public UISprite SliderBG;
	public GameObject Arrow;

	/// <summary>
	/// Set only by Init, so a row shown only through ShowFoodEffect keeps its earlier value.
	/// </summary>
	public int CurPropertyType{ get; private set; }

	public void Init(IList<NewRoleProperty> _roleLst,RoleRunningInfoBase _runningInfo,int _propertyType,int _heroType)
	{
		NFoodEffect _FoodEff = Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(_heroType);//泡泡  加成

		// The HP property's level drives every row. With five levels, level 3 gives a next level
		// of 4, and level 5 stays at 5, so next equals current and the arrow is hidden.
		int _hp = _runningInfo.GetPropertyCurLevel (RolePropertyType.HP);
		int _maxLevel = _roleLst.Count;
		int _nextLevel = _hp < _maxLevel ? _hp + 1 : _maxLevel;

		IDictionary<int, float> _curInfoMap =  RolePropertyManager.m_pIns.GetHeroPropertyLevelMap (_heroType);
		IDictionary<int, float> _nextInfoMap = RolePropertyManager.m_pIns.GetHeroPropertyLevelMapByLevel(_heroType, _nextLevel);
		IDictionary<int, float> _maxInfoMap = RolePropertyManager.m_pIns.GetHeroPropertyLevelMapByLevel (_heroType, _maxLevel);

        // These may have been hidden by an earlier ShowFoodEffect on the same row, so they are
        // shown again.
        CurValueTxt.gameObject.SetActive(true);
        Arrow.SetActive(true);
        NextValueTxt.gameObject.SetActive(true);

		// The indexers throw KeyNotFoundException if the property is missing from any of the three
		// maps.
		float _curValue = _curInfoMap [_propertyType];
		float _nextValue = _nextInfoMap [_propertyType];
		float _maxValue = _maxInfoMap [_propertyType];

		// The slider shows current over max level value, so 20 of 50 gives 0.4.
		ExMethod.SetValue (ProgressSlider, 1f * _curValue / _maxValue);

		CurPropertyType = _propertyType;

		// HP is shown as current/max without any food bonus. The other properties add this hero's
		// bonus to both shown values.
		if (_propertyType == RolePropertyType.HP) {
			Icon.spriteName = "ICON_Blood";
			ExMethod.SetText (NameTxt, "血量");
			ExMethod.SetText (CurValueTxt, _curValue + "/" + _maxValue);
			// The comparison uses base values, so the food bonus never decides whether the arrow
			// shows.
			if (_nextValue == _curValue) {
                Arrow.SetActive(false);
                NextValueTxt.gameObject.SetActive(false);
			} else {
                Arrow.SetActive(true);
                NextValueTxt.gameObject.SetActive(true);
                ExMethod.SetText(NextValueTxt, _nextValue + "/" + _maxValue);
			}
        } else if (_propertyType == RolePropertyType.Attack) {
			ExMethod.SetSpriteDynamicByWidthOrHigh (Icon, "ICON_Attack", 48, true);
			ExMethod.SetText (NameTxt, "攻击");
            ExMethod.SetText(CurValueTxt, _curValue + _FoodEff.AttackAdd);
			if (_nextValue == _curValue) {
                Arrow.SetActive(false);
                NextValueTxt.gameObject.SetActive(false);
			} else {
                Arrow.SetActive(true);
                NextValueTxt.gameObject.SetActive(true);
                ExMethod.SetText(NextValueTxt, _nextValue + _FoodEff.AttackAdd);
			}
        } else if (_propertyType == RolePropertyType.ScoreBuff) {
			ExMethod.SetSpriteDynamicByWidthOrHigh (Icon, "ICON_FractionUP", 44, true);
			ExMethod.SetText (NameTxt, "分数加成");
            ExMethod.SetText(CurValueTxt, _curValue + _FoodEff.ScoreAdd + "%");
			if (_nextValue == _curValue) {
                Arrow.SetActive(false);
                NextValueTxt.gameObject.SetActive(false);
			} else {
                Arrow.SetActive(true);
                NextValueTxt.gameObject.SetActive(true);
                ExMethod.SetText(NextValueTxt, _nextValue + _FoodEff.ScoreAdd + "%");
			}
        } else if (_propertyType == RolePropertyType.CoinBuff) {
			ExMethod.SetSpriteDynamicByWidthOrHigh (Icon, "ICON_GoldUP", 47, true);
			ExMethod.SetText (NameTxt, "金币加成");
            ExMethod.SetText(CurValueTxt, _curValue + _FoodEff.CoinAdd + "%");
			if (_nextValue == _curValue) {
                Arrow.SetActive(false);
                NextValueTxt.gameObject.SetActive(false);
			} else {
                Arrow.SetActive(true);
                NextValueTxt.gameObject.SetActive(true);
                ExMethod.SetText(NextValueTxt, _nextValue + _FoodEff.CoinAdd + "%");
			}
        } else if (_propertyType == RolePropertyType.ScoreRatingTimes) {
			ExMethod.SetSpriteDynamicByWidthOrHigh (Icon, "ICON_Speed", 30, true);
			ExMethod.SetText (NameTxt, "分数等级");
            ExMethod.SetText(CurValueTxt, _curValue + _FoodEff.ScoreLevel);
			if (_nextValue == _curValue) {
                Arrow.SetActive(false);
                NextValueTxt.gameObject.SetActive(false);
			} else {
                Arrow.SetActive(true);
                NextValueTxt.gameObject.SetActive(true);
                ExMethod.SetText(NextValueTxt, _nextValue + _FoodEff.ScoreLevel);
			}
		}
	}

	/// <summary>
	/// Hides the value labels and shows the hero's food bonus for this property against the limit
	/// configured for its effect kind. The slider is set to bonus over limit, so a bonus of 5 with
	/// a limit of 20 gives 0.25. HP has no branch, so for HP it only hides the labels and swaps the
	/// background.
	/// </summary>
	public void ShowFoodEffect( IList<NewRoleProperty> _roleLst,RoleRunningInfoBase _runningInfo,int _propertyType,int _heroType )
	{
		NFoodEffect _FoodEff = Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(_heroType);//泡泡  加成

		int _hp = _runningInfo.GetPropertyCurLevel (RolePropertyType.HP);
		int _maxLevel = _roleLst.Count;
		int _nextLevel = _hp < _maxLevel ? _hp + 1 : _maxLevel;
		
		IDictionary<int, float> _curInfoMap =  RolePropertyManager.m_pIns.GetHeroPropertyLevelMap (_heroType);
		IDictionary<int, float> _nextInfoMap = RolePropertyManager.m_pIns.GetHeroPropertyLevelMapByLevel(_heroType, _nextLevel);
		IDictionary<int, float> _maxInfoMap = RolePropertyManager.m_pIns.GetHeroPropertyLevelMapByLevel (_heroType, _maxLevel);

		float _curValue = _curInfoMap [_propertyType];
		float _nextValue = _nextInfoMap [_propertyType];
		float _maxValue = _maxInfoMap [_propertyType];

        CurValueTxt.gameObject.SetActive(false);
        Arrow.SetActive(false);
        NextValueTxt.gameObject.SetActive(false);
		// Init does not set SliderBG again, so the row keeps this background afterwards.
		SliderBG.spriteName = "Kitchen_Progress Ba201";
		if (_propertyType == RolePropertyType.Attack) {
			FoodEffectLimit _limit = Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap.GetValueByKey(CK_Effect.AddAtk);
			// The NGUI markup [ff0000]…[-] colours the bonus red.
			ExMethod.SetText(NameTxt, string.Format("美食加成:[ff0000]{0}[-]/{1}", _FoodEff.AttackAdd, _limit.EffectLimit));
			ExMethod.SetValue(ProgressSlider, 1f*_FoodEff.AttackAdd/_limit.EffectLimit);
		} else if (_propertyType == RolePropertyType.CoinBuff) {
			FoodEffectLimit _limit = Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap.GetValueByKey(CK_Effect.AddCoin);
			ExMethod.SetText(NameTxt, string.Format("美食加成:[ff0000]{0}%[-]/{1}%", _FoodEff.CoinAdd, _limit.EffectLimit));
			ExMethod.SetValue(ProgressSlider, 1f*_FoodEff.CoinAdd/_limit.EffectLimit);
		} else if (_propertyType == RolePropertyType.ScoreBuff) {
			FoodEffectLimit _limit = Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap.GetValueByKey(CK_Effect.AddScore);
			ExMethod.SetText(NameTxt, string.Format("美食加成:[ff0000]{0}%[-]/{1}%", _FoodEff.ScoreAdd, _limit.EffectLimit));
			ExMethod.SetValue(ProgressSlider, 1f*_FoodEff.ScoreAdd/_limit.EffectLimit);
		} else if (_propertyType == RolePropertyType.ScoreRatingTimes) {
			FoodEffectLimit _limit = Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap.GetValueByKey(CK_Effect.AddScoreLv);
			ExMethod.SetText(NameTxt, string.Format("美食加成:[ff0000]{0}[-]/{1}", _FoodEff.ScoreLevel, _limit.EffectLimit));
			ExMethod.SetValue(ProgressSlider, 1f*_FoodEff.ScoreLevel/_limit.EffectLimit);
		}
	}



    public void Init(int _heroType, int _propertyType)
    {
		RoleRunningInfoBase _info = GameRunningData.m_pIns.LoadedHeroInfoMap [_heroType].RoleRunningInfoObj;
    }
}
