/*
 * Triggers the next action through Invoke_NextAction.
 */
using UnityEngine;

public interface IInvokeAction
{
	void Invoke_NextAction();
}
