/// <summary>
/// Takes a user id, then reports item use and self items, all as strings; OnSelfItemOnce shares
/// OnSelfItem's signature.
/// </summary>
public interface IPGCollect
{
	void UserIdInit( string _uid );

	void OnUseItem( string _useItemName, string _useItemNum, string _getItemName, string _getItemNum );

	void OnSelfItem( string _id, string _label );
	
	void OnSelfItemOnce( string _id, string _label );
}
