/*
 * Exposes an Android Java class and a Java object through Unity's JNI wrapper types.
 */
using UnityEngine;

public interface IAndroid
{
	AndroidJavaClass Agent
	{
		get;
	}

	AndroidJavaObject Content
	{
		get;
	}
}
