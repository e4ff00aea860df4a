/*
 * Refreshes mail with a cache-animation flag and an optional Action to call on success.
 */
using System;

public interface IMailRefresh
{
	void RefreshMail( bool _needCacheAnim, Action _successCallBack = null );
}
