/*
 * Passes each broadcast to one event; with no subscribers nothing happens.
 */
using System;

// 消息广播：发送者把消息发给所有订阅者
public class MessageBroadcast<T1, T2>
{
	public event Action<T1, T2> OnMessage;

	public void BroadcastMessage(T1 _sender, T2 _param)
	{
		if (OnMessage != null)
			OnMessage(_sender, _param);
	}
}
