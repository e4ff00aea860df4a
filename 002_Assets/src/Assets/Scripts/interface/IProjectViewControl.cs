/// <summary>
/// Extends IProjectInfo with an Apple channel ID and URL, a Unity-version flag, an IP-tip flag and
/// three channel checks.
/// </summary>
public interface IProjectViewControl : IProjectInfo
{
	string ChannelID4Apple
	{
		get;
	}

	string URL4Apple
	{
		get;
	}

	bool IsUnityVersion
	{
		get;
	}

	bool AllowShowIPTip
	{
		get;
	}

	bool IsBaiduChannel
	{
		get;
	}

	bool IsEgameChannel
	{
		get;
	}
	
	bool IsWoStoreChannel
	{
		get;
	}
}
