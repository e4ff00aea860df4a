/*
 * Business event reporting for box and item shops, championship, endless and PK runs, cooking,
 * levels, guides, Qinzi, questions, roles, suits, display prompts, IAP and Ach progress. Every
 * argument is a string, so values such as levels, distances, star counts and turn ids are passed
 * as text, and several calls take no arguments at all.
 */
using UnityEngine;

/// <summary>
/// 业务数据收集逻辑层接口
/// </summary>
public interface ICollectApplication
{
	// BOX_SHOP
	void BoxBuySuccess( string _boxType );
	void BoxGet( string _boxType );
	void BoxOpen( string _boxType );
	void BoxPayOpen( string _boxType );
	// CHAMPIONSHIP
	void ChampionshipRunDistance( string _roleName, string roleLv, string _runDistance );
	/// <summary>
	/// ChampionshipRunDistance and EndlessRunDistance share a signature: role name, role level and
	/// run distance.
	/// </summary>
	void ChampionshipStart();
	//COOK
	void EatFood( string _menuName, string _menuQuality, string _roleName );
	/// <summary>
	/// From BoxBuySuccess through UserLogin the members run in alphabetical order, so each heading
	/// comment sits above the first matching name; entries such as EffectiveUser, FoodMaterial and
	/// RegisteredUser therefore fall under other groups' headings.
	/// </summary>
	void EffectiveUser();
	// ENDLESS
	void EndlessRunDistance( string _roleName, string roleLv, string _runDistance );
	void EndlessStart();
	void FinishAutoCookFood( string _menuName, string _menuQuality );
	void FinishCookFood( string _menuName, string _menuQuality );
	// LEVEL
	void FirstPassLevel( string _levelId, string _starCount );
	void FoodMaterial( string _materialName, string _desc );
	void FoodPanUpgrade( string _lv );
	//GUIDE
	void Guide1Finish();
	void Guide2Finish();
	void Guide3Finish();
	void Guide4Finish();
	// ITEM_SHOP
	void ItemBuy( string _itemName );
	void ItemUpgrade( string _itemName, string _itemLevel );
	/// <summary>
	/// LevelComplete and FirstPassLevel take the same pair of level id and star count.
	/// </summary>
	void LevelComplete( string _levelId, string _starCount );
	void LevelFailed( string _levelId, string _roleName, string _roleLv );
	void LevelReviveSuccess( string _levelId );
	// PK
	void PKChampion( string _roomName );
	/// <summary>
	/// PKReplay adds a turn id to the room name that PKStart and PKChampion take.
	/// </summary>
	void PKReplay( string _roomName, string _turnId );
	void PKSlot( string _slotName );
	void PKStart( string _roomName );
	void QinziSlot( string _qinziSlot );
	void QinziStart();
	// QUESTION
	void QuestionClick( string _answerType );
	void QuestionDone( string _answerTip );
	void RegisteredUser();
	// ROLE
	void RoleBuySuccess( string _roleName );
	void RoleUnlockSuccess( string _roleName );
	void RoleUpgradeSuccess( string _roleName, string _roleLevel );
	void StartCookFood( string _chefName, string _menuName );
	//SUIT
	void SuitBoxUnlockSuccess( string _suitName );
	void SuitBuySuccess( string _roleName, string _suitName );
	void SuitIceExchange( string _suitName );
	void SuitIceUnlockSuccess( string _suitName );
	void SuitUnlockSuccess( string _roleName, string _suitName );
	void UserLogin();
	// CHALLENGE
	void GemNeedShow( string _param );
	/// <summary>
	/// RoleDisplay takes a role name and SuitDisplay takes a role and a suit name, matching the
	/// role and suit success calls.
	/// </summary>
	void RoleDisplay( string _roleName );
	void SuitDisplay( string _roleName, string _suitName );
	void VipDisplay( string _vipLevel );
	// IAP
	void IAP_Click( string _iapName );
	/// <summary>
	/// These take only a name, unlike ITalkingData's ClickIAP and FinishIAP, which take a PayItem
	/// and, for finish, a success flag.
	/// </summary>
	void IAP_Finish( string _iapName );
	// NEWPLAYER
	void AchComplete( string _level );
	void AchSingleComplete( string _levelTarget );
}
