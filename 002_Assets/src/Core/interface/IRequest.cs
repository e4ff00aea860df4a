/*
 * Init takes an ISerialize and a persistent MonoBehaviour; RequestServer sends a WWW with optional
 * success and failure string callbacks.
 */
using System;
using UnityEngine;

public interface IRequest
{
	void Init(ISerialize _serialize, MonoBehaviour _persistMonoBehaviour);

	bool IsNetReachable
	{
		get;
	}

	void RequestServer(WWW _www, Action<string> _successCallBack = null, Action<string> _failCallBack = null);
}
