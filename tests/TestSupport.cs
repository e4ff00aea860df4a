using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics (PlayerPrefs' folder from the environment, the engine's scene, m_pIns and Singleton<T>): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSupport
{
	static readonly string root = Path.Combine(Path.GetTempPath(), "tutu-tests-" + Guid.NewGuid().ToString("N"));
	static TestSupport() { AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(root, true); } catch (Exception) { } }; }

	// An empty save folder and an empty scene, as on a fresh install.
	public static void FreshGame()
	{
		string dir = Path.Combine(root, Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		Engine.Reset();
	}

	// A second copy of a game singleton, built the way Singleton<T> builds one (private constructor), as the next start of the game would.
	public static T NextStart<T>() where T : class { return (T)Activator.CreateInstance(typeof(T), true); }
}
