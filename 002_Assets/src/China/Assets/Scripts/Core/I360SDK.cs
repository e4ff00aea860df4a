/*
 * Reports whether the 360 SDK is active and raises a bool event when its state changes.
 */
using System;
public interface I360SDK
{
	bool Active360SDK
	{
		get;
	}

	event Action<bool> On360SDKStateChangeEvent;
}
