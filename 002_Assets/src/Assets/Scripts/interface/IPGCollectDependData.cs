/// <summary>
/// Read-only values that collection reporting depends on: device, OS, channel, server, ticks, game
/// version, platform, account and player identity, and payment method. Every member is a getter;
/// ServerID is an int, Ticks is a long and the rest are strings.
/// </summary>
public interface IPGCollectDependData
{
	string DeviceID
	{
		get;
	}

	string DeviceModel
	{
		get;
	}

	string OS
	{
		get;
	}

	string ChannelID
	{
		get;
	}

	int ServerID
	{
		get;
	}

	string IDG
	{
		get;
	}

	long Ticks
	{
		get;
	}

	string SecretKey
	{
		get;
	}

	string GameVersion
	{
		get;
	}

	string thirdpartyaccount
	{
		get;
	}

	string Platform
	{
		get;
	}

	string UserID
	{
		get;
	}

	string uname
	{
		get;
	}

	string difficulty_mode
	{
		get;
	}

	string PlayerID
	{
		get;
	}

	string PaymentMethod
	{
		get;
	}
}
