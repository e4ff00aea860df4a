// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass (UnityEngine): no phone side, so calls return defaults (the app's version name where it is asked); awaited Java callbacks come next frame (billing unpaid, rewarded video available and watched).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// Every call made on a Java object: method name and arguments (for hosts and tests that watch the bridge).
		public static event Action<string, object[]> Called;
		// The installed app's version name, as the phone's package states it (the host that builds the app sets it).
		public static string VersionName;

		static AndroidJavaObject activity;
		static string billingObject, billingMethod;
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { Answer(methodName, args ?? new object[0]); }
		public T Call<T>(string methodName, params object[] args)
		{
			Answer(methodName, args ?? new object[0]);
			if (methodName == "isVideoRevive" && typeof(T) == typeof(bool)) return (T)(object)true;
			if ((methodName == "GetVersionName" || methodName == "GetVersionNameForSetting") && typeof(T) == typeof(string)) return (T)(object)VersionName;
			// Other methods give default(T) here, where Unity returns what the Java method
			// returns.
			return default(T);
		}
		public T CallStatic<T>(string methodName, params object[] args) { Answer(methodName, args ?? new object[0]); return default(T); }

		// UnityPlayer.currentActivity is the one Java object the game reaches; any other static is absent.
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && fieldName == "currentActivity" && className == "com.unity3d.player.UnityPlayer")
				return (T)(object)(activity ?? (activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity")));
			// Any other static field gives default(T) here, where Unity throws when the Java field
			// does not exist.
			return default(T);
		}

		void Answer(string method, object[] args)
		{
			Called?.Invoke(method, args);
			if ((method == "Init" || method == "Init2") && args.Length >= 2) { billingObject = Convert.ToString(args[0]); billingMethod = Convert.ToString(args[1]); }
			else if (method == "Billing" && args.Length >= 1 && billingObject != null) { string point = Convert.ToString(args[0]); UnitySendMessage(billingObject, billingMethod, "FAILED;" + point + ";" + point); }
			else if (method == "ShowIncentiveVideoAdv" && args.Length >= 2) UnitySendMessage(Convert.ToString(args[0]), Convert.ToString(args[1]), "SUCCESS");
		}

		static readonly Queue<string[]> pending = new Queue<string[]>();
		static JavaMessageQueue queue;

		// As the Java side's UnitySendMessage: delivered to the named object on the next frame.
		internal static void UnitySendMessage(string objectName, string methodName, string message)
		{
			if (queue == null)
			{
				pending.Clear();
				GameObject go = new GameObject("UnitySendMessage");
				go.hideFlags = HideFlags.HideInHierarchy;
				Object.DontDestroyOnLoad(go);
				queue = go.AddComponent<JavaMessageQueue>();
			}
			pending.Enqueue(new[] { objectName, methodName, message });
		}

		sealed class JavaMessageQueue : MonoBehaviour
		{
			void Update()
			{
				int n = pending.Count;
				while (n-- > 0)
				{
					string[] m = pending.Dequeue();
					GameObject target = GameObject.Find(m[0]);
					if (target != null) target.SendMessage(m[1], m[2], SendMessageOptions.DontRequireReceiver);
					else Debug.LogError("UnitySendMessage: no object named " + m[0]);
				}
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
