/*
 * Caches collection requests keyed by opcode and ticks, clears them by that same pair, and submits
 * cached data through caller logic that receives a data string plus success and failure string
 * callbacks.
 */
using System;

public interface IPGCollectCache
{
	void CacheRequest( PG_COLLECT_OPC _opc, long _ticks, string _cachedDataStr );

	void ClearRequest( PG_COLLECT_OPC _opc, long _ticks );

	void SummitCachedData( Action<string, Action<string>, Action<string>> _summitLogic );
}
