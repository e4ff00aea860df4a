/*
 * Analytics hooks: initialisation with a server environment and a channel, app pause and quit, IAP
 * click and finish, and custom events that carry string attributes and a collection version.
 */
using System.Collections.Generic;

/// <summary>
/// 统计类框架接口
/// </summary>
public interface ITalkingData
{
	void InitTalkingData( DB_ENV _dbEnv, string _channelID );

	void PauseApplication(bool _pause);

	void QuitApplication();

	void ClickIAP( PayItem _payItem );

	void FinishIAP( PayItem _payItem, bool _success );

	void OnEvent( string _eventId, Dictionary<string, string> _attributes, string _collectionVersion );
}
