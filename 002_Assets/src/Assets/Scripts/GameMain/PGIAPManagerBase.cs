/*
 * Empty virtual hooks that subclasses override to set up each pay channel.
 */
using UnityEngine;
public class PGIAPManagerBase : MonoBehaviour
{
	public virtual void InitSMSPayChannel()
	{

	}
	public virtual void InitGooglePayChannel()
	{

	}
	public virtual void InitApplePayChannel()
	{

	}
}
