/// <summary>
/// Resolves project settings, with each method taking a default value. GetDBType and GetMobileType
/// take enum defaults and return strings, GetURL also takes an SSL flag, and the channel checks
/// return bools.
/// </summary>
public interface IProjectConfig
{
	string GetVersionName(string _defaultVersionName);

	int GetVersionCode(int _defaultVersionCode);

	string GetChannelID(string _defaultChannelId);

	string GetDBType(DB_ENV _defaultEnv);

	string GetIDG(string _defaultIDG);

	string GetKEY(string _defaultKey);

	string GetURL(string _defaultUrl, bool _enableSSL);

	string GetMobileType(MOBILE_TYPE _defaultMobileType);

	bool AllowShowIPTip(bool _defaultState);

	bool IsBaiduChannel(bool _defaultState);

	bool IsEgameChannel(bool _defaultState);
	
	bool IsWoStoreChannel(bool _defaultState);
}
