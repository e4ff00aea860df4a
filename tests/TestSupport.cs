using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics (PlayerPrefs' folder from the environment, the engine's scene, m_pIns and Singleton<T>): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSupport
{
	/// <summary>
	/// One temp root per test process; each FreshGame takes its own subfolder so no save reaches
	/// the next test.
	/// </summary>
	static readonly string root = Path.Combine(Path.GetTempPath(), "tutu-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Deleting on unload is best effort; a failed delete is ignored.
	/// </summary>
	static TestSupport() { AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(root, true); } catch (Exception) { } }; }

	// An empty save folder and an empty scene, as on a fresh install.
	public static void FreshGame()
	{
		string dir = Path.Combine(root, Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		// The saves follow UNITY_PERSISTENT_DATA_PATH, so setting it per test gives each an empty
		// save folder.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		// The scene is reset first, so objects it held now compare equal to null and the fields
		// still pointing at them get cleared.
		Engine.Reset();
		ForgetGameStatics();
	}

	// What one start of the game leaves in statics, so that the next boot in this process starts as a new process would:
	// every Singleton<T>, self-typed singletons (made again when their initialiser makes them, else emptied), fields still
	// pointing at destroyed scene objects, and static events.
	static void ForgetGameStatics()
	{
		const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		var remade = new List<FieldInfo>();
		foreach (Type t in typeof(GameStart).Assembly.GetTypes())
		{
			// The catch covers types that Singleton<T>'s constraints reject.
			if (t.IsClass && !t.IsGenericTypeDefinition && !(t.IsAbstract && t.IsSealed))
			{
				try { typeof(Singleton<>).MakeGenericType(t).GetField("_instance", all).SetValue(null, null); } catch (ArgumentException) { }
			}
			if (t.ContainsGenericParameters) continue;
			// DeclaredOnly gives each type its own fields, so base classes within the game's
			// assembly are walked too.
			for (Type d = t; d != null && d.Assembly == t.Assembly; d = d.BaseType)
			{
				foreach (FieldInfo f in d.GetFields(all))
				{
					// readonly and const fields cannot be set.
					if (f.IsInitOnly || f.IsLiteral) continue;
					object v = f.GetValue(null);
					// Unity's == reports a destroyed object as null while the field still holds
					// the reference.
					if ((v is UnityEngine.Object && (UnityEngine.Object)v == null) || (v is Delegate && d.GetEvent(f.Name, all) != null)) f.SetValue(null, null);
					else if (v != null && f.FieldType == d && !(v is UnityEngine.Object))
					{
						f.SetValue(null, null);
						// Every self-typed singleton is cleared; only those the type initialiser
						// built are made again.
						if (MadeByInitialiser(f)) remade.Add(f);
					}
				}
			}
		}
		// Made again only after all is cleared, so that events their constructors join stay joined.
		foreach (FieldInfo f in remade) f.SetValue(null, Activator.CreateInstance(f.FieldType, true));
	}

	// The static initialiser does "field = new T(...)" (newobj, then stsfld of this field).
	static bool MadeByInitialiser(FieldInfo f)
	{
		if (f.DeclaringType.TypeInitializer == null) return false;
		byte[] il = f.DeclaringType.TypeInitializer.GetMethodBody().GetILAsByteArray();
		// newobj is five bytes, its opcode and a 4-byte token, so it sits exactly five before the
		// stsfld whose token follows.
		for (int i = 5; i + 4 < il.Length; i++)
			if (il[i] == 0x80 && il[i - 5] == 0x73 && BitConverter.ToInt32(il, i + 1) == f.MetadataToken) return true;
		return false;
	}

	// The player's tap; fails, with the screen, when the path reaches no active object.
	public static void Tap(string path)
	{
		var o = new StringWriter();
		Program.Command("tap " + path, o);
		// Any output means the tap failed; the screen goes with the failure message.
		if (o.ToString().Length > 0) Program.Show(o);
		Assert.True(o.ToString().Length == 0, o.ToString());
	}

	// A second copy of a game singleton, built the way Singleton<T> builds one (private constructor), as the next start of the game would.
	public static T NextStart<T>() where T : class { return (T)Activator.CreateInstance(typeof(T), true); }
}
