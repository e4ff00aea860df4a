/*
 * Wraps Unity's UnityPlayer Java class and its currentActivity object. The parameterless
 * constructor swallows any exception, which leaves both null; the other constructor takes both
 * values as supplied.
 */
using UnityEngine;

public class AndroidBase : IAndroid
{
	public AndroidBase()
	{
		try
		{
			agent = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			content = agent.GetStatic<AndroidJavaObject>("currentActivity");
		}
		catch (System.Exception)
		{
			
		}
	}

	public AndroidBase(AndroidJavaClass _agent,AndroidJavaObject _content)
	{
		agent = _agent;
		content = _content;
	}
	
	private AndroidJavaClass agent;
	public AndroidJavaClass Agent
	{
		get {
			return agent; }
	}
	
	private AndroidJavaObject content;
	public AndroidJavaObject Content
	{
		get {
			return content; }
	}
}
