// Stands in for the TalkingData analytics events: each event goes to the collect kernel, which sends nothing off Android; nothing anyone reads is recorded.
using System.Collections.Generic;

public class TDCollect : ICollectApplication
{
	/// <summary>
	/// Set by Init; record reads it on every event, so Init has to run before any event method.
	/// </summary>
	private ICollectKernel kernel;

	public void Init(ICollectKernel _kernel)
	{
		kernel = _kernel;
	}

	/// <summary>
	/// Turns positional values into attributes keyed by position: LevelFailed("12", "Cat", "5")
	/// sends {p0:"12", p1:"Cat", p2:"5"}.
	/// </summary>
	private void record(string _eventId, params string[] _values)
	{
		// A new dictionary for each event, so nothing from an earlier event carries over.
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		// Events called with no values send an empty dictionary, since params then gives an empty
		// array.
		for (int i = 0; i < _values.Length; i++)
			attributes["p" + i] = _values[i];
		// Values are not checked or shortened here; the kernel gets the id and attributes as
		// passed.
		kernel.OnEvent(_eventId, attributes);
	}

	/// <summary>
	/// Each method below sends its own name as the event id and its arguments in declaration order
	/// as p0, p1, p2.
	/// </summary>
	public void BoxBuySuccess(string _boxType) { record("BoxBuySuccess", _boxType); }
	public void BoxGet(string _boxType) { record("BoxGet", _boxType); }
	public void BoxOpen(string _boxType) { record("BoxOpen", _boxType); }
	public void BoxPayOpen(string _boxType) { record("BoxPayOpen", _boxType); }
	/// <summary>
	/// Distance events carry role name as p0, role level as p1 and distance as p2, all already
	/// strings.
	/// </summary>
	public void ChampionshipRunDistance(string _roleName, string roleLv, string _runDistance) { record("ChampionshipRunDistance", _roleName, roleLv, _runDistance); }
	/// <summary>
	/// This and the other argument-less events send only the event id with an empty attribute set.
	/// </summary>
	public void ChampionshipStart() { record("ChampionshipStart"); }
	/// <summary>
	/// The role name lands in p2, after menu and quality.
	/// </summary>
	public void EatFood(string _menuName, string _menuQuality, string _roleName) { record("EatFood", _menuName, _menuQuality, _roleName); }
	public void EffectiveUser() { record("EffectiveUser"); }
	public void EndlessRunDistance(string _roleName, string roleLv, string _runDistance) { record("EndlessRunDistance", _roleName, roleLv, _runDistance); }
	public void EndlessStart() { record("EndlessStart"); }
	public void FinishAutoCookFood(string _menuName, string _menuQuality) { record("FinishAutoCookFood", _menuName, _menuQuality); }
	public void FinishCookFood(string _menuName, string _menuQuality) { record("FinishCookFood", _menuName, _menuQuality); }
	/// <summary>
	/// FirstPassLevel and LevelComplete share the layout p0 level id, p1 star count, both passed as
	/// strings.
	/// </summary>
	public void FirstPassLevel(string _levelId, string _starCount) { record("FirstPassLevel", _levelId, _starCount); }
	public void FoodMaterial(string _materialName, string _desc) { record("FoodMaterial", _materialName, _desc); }
	public void FoodPanUpgrade(string _lv) { record("FoodPanUpgrade", _lv); }
	public void Guide1Finish() { record("Guide1Finish"); }
	public void Guide2Finish() { record("Guide2Finish"); }
	public void Guide3Finish() { record("Guide3Finish"); }
	public void Guide4Finish() { record("Guide4Finish"); }
	public void ItemBuy(string _itemName) { record("ItemBuy", _itemName); }
	public void ItemUpgrade(string _itemName, string _itemLevel) { record("ItemUpgrade", _itemName, _itemLevel); }
	public void LevelComplete(string _levelId, string _starCount) { record("LevelComplete", _levelId, _starCount); }
	/// <summary>
	/// A failed level adds role name and level after the level id.
	/// </summary>
	public void LevelFailed(string _levelId, string _roleName, string _roleLv) { record("LevelFailed", _levelId, _roleName, _roleLv); }
	public void LevelReviveSuccess(string _levelId) { record("LevelReviveSuccess", _levelId); }
	public void PKChampion(string _roomName) { record("PKChampion", _roomName); }
	/// <summary>
	/// Replay sends the room name first and the turn id as p1.
	/// </summary>
	public void PKReplay(string _roomName, string _turnId) { record("PKReplay", _roomName, _turnId); }
	public void PKSlot(string _slotName) { record("PKSlot", _slotName); }
	public void PKStart(string _roomName) { record("PKStart", _roomName); }
	public void QinziSlot(string _qinziSlot) { record("QinziSlot", _qinziSlot); }
	public void QinziStart() { record("QinziStart"); }
	public void QuestionClick(string _answerType) { record("QuestionClick", _answerType); }
	public void QuestionDone(string _answerTip) { record("QuestionDone", _answerTip); }
	public void RegisteredUser() { record("RegisteredUser"); }
	public void RoleBuySuccess(string _roleName) { record("RoleBuySuccess", _roleName); }
	public void RoleUnlockSuccess(string _roleName) { record("RoleUnlockSuccess", _roleName); }
	public void RoleUpgradeSuccess(string _roleName, string _roleLevel) { record("RoleUpgradeSuccess", _roleName, _roleLevel); }
	/// <summary>
	/// The chef name goes in p0 and the menu in p1.
	/// </summary>
	public void StartCookFood(string _chefName, string _menuName) { record("StartCookFood", _chefName, _menuName); }
	public void SuitBoxUnlockSuccess(string _suitName) { record("SuitBoxUnlockSuccess", _suitName); }
	/// <summary>
	/// Suit buy, unlock and display events put the role name in p0 and the suit name in p1.
	/// </summary>
	public void SuitBuySuccess(string _roleName, string _suitName) { record("SuitBuySuccess", _roleName, _suitName); }
	/// <summary>
	/// The ice and box suit events carry only the suit name.
	/// </summary>
	public void SuitIceExchange(string _suitName) { record("SuitIceExchange", _suitName); }
	public void SuitIceUnlockSuccess(string _suitName) { record("SuitIceUnlockSuccess", _suitName); }
	public void SuitUnlockSuccess(string _roleName, string _suitName) { record("SuitUnlockSuccess", _roleName, _suitName); }
	public void UserLogin() { record("UserLogin"); }
	public void GemNeedShow(string _param) { record("GemNeedShow", _param); }
	public void RoleDisplay(string _roleName) { record("RoleDisplay", _roleName); }
	public void SuitDisplay(string _roleName, string _suitName) { record("SuitDisplay", _roleName, _suitName); }
	public void VipDisplay(string _vipLevel) { record("VipDisplay", _vipLevel); }
	/// <summary>
	/// Click and finish both send just the item name, so they differ only by event id.
	/// </summary>
	public void IAP_Click(string _iapName) { record("IAP_Click", _iapName); }
	public void IAP_Finish(string _iapName) { record("IAP_Finish", _iapName); }
	public void AchComplete(string _level) { record("AchComplete", _level); }
	public void AchSingleComplete(string _levelTarget) { record("AchSingleComplete", _levelTarget); }
}
