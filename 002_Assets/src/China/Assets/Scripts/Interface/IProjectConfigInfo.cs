/// <summary>
/// A CollectVersion string and three read-only flags: Is360Channel4Unity4, EnableSSL and
/// IsAdChannel.
/// </summary>
public interface IProjectConfigInfo
{
	string CollectVersion
	{
		get;
	}

	bool Is360Channel4Unity4
	{
		get;
	}

	bool EnableSSL
	{
		get;
	}
	
	bool IsAdChannel
	{
		get;
	}
}
