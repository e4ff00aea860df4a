// The player: does Unity's part of starting the game and nothing more. It starts the game server stand-in on 127.0.0.1
// and points the server setting at it, loads the first scene (built by the game's GameScene), runs frames in real time,
// and reads commands from standard input: tap <object path> | wait <seconds> | show | quit.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main()
	{
		Engine.LogOutput = Console.Out;
		Boot();
		for (string line; (line = Console.ReadLine()) != null && Command(line.Trim(), Console.Out);) { }
		return 0;
	}

	// Server stand-in, scenes, prefabs; then the logo scene, which loads "game"; returns once the game scene has run two seconds (its first server replies are in).
	public static void Boot()
	{
		ServerLogic.ServerURL = GameServer.Server.Start(0);
		Engine.Scenes[GameScene.LOGO] = GameScene.Logo;
		Engine.Scenes[GameScene.GAME] = GameScene.Game;
		Resources.PlaceholderCreated += GameScene.FillPrefab;
		SceneManager.LoadScene(GameScene.LOGO);
		for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name != GameScene.GAME; i++) Frame();
		Wait(2f);
	}

	public static void Stop()
	{
		Resources.PlaceholderCreated -= GameScene.FillPrefab;
		GameServer.Server.Stop();
		Engine.Reset();
	}

	// One frame, paced so that game time never runs ahead of real time (server replies come over real HTTP).
	static void Frame()
	{
		long due = clock.ElapsedMilliseconds + (long)(Engine.FrameTime * 1000);
		Engine.Step();
		int rest = (int)(due - clock.ElapsedMilliseconds);
		if (rest > 0) Thread.Sleep(rest);
	}
	static readonly Stopwatch clock = Stopwatch.StartNew();

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Frame();
	}

	// Returns false on quit.
	public static bool Command(string line, TextWriter o)
	{
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		switch (cmd)
		{
			case "": break;
			case "quit": return false;
			case "show": Show(o); break;
			case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "tap":
				if (UICamera.Click(GameObject.Find(arg))) Frame();
				else o.WriteLine("no active object " + arg);
				break;
			default: o.WriteLine("commands: tap <object path> | wait <seconds> | show | quit"); break;
		}
		return true;
	}

	// What a player reads: the current panel, then each active panel or window under the UI root (and its pop-up root)
	// with its label texts and its buttons. Objects moved far off screen (how the game hides dialogs) are not seen.
	public static void Show(TextWriter o)
	{
		GameObject root = GameObject.Find("/UI Root");
		if (root == null) { o.WriteLine("(no UI)"); return; }
		o.WriteLine("panel " + UILogic.m_pIns.CurPanelName);
		var panels = new HashSet<GameObject>();
		foreach (PANEL_NAME p in Enum.GetValues(typeof(PANEL_NAME))) if (UILogic.m_pIns.GetPanel(p) != null) panels.Add(UILogic.m_pIns.GetPanel(p).gameObject);
		foreach (Transform w in root.transform) ShowWindow(w, panels.Contains(w.gameObject), o);
		Transform pop = root.transform.Find("PopPackage");
		if (pop != null) foreach (Transform w in pop) ShowWindow(w, false, o);
	}

	// A panel is always listed; another window only when it has text to read.
	static void ShowWindow(Transform w, bool panel, TextWriter o)
	{
		if (!w.gameObject.activeInHierarchy || w.name == "PopPackage") return;
		var labels = new StringWriter();
		var buttons = "";
		foreach (UILabel l in w.GetComponentsInChildren<UILabel>())
			if (l.text.Length > 0 && Seen(l.transform, w)) labels.WriteLine("  " + PathOf(l.transform, w) + ": " + l.text.Replace("\n", " / "));
		foreach (UIButton b in w.GetComponentsInChildren<UIButton>())
			if (Seen(b.transform, w)) buttons += " " + PathOf(b.transform, w);
		if (!panel && labels.ToString().Length == 0) return;
		o.WriteLine(PathOf(w, null));
		o.Write(labels);
		if (buttons.Length > 0) o.WriteLine("  buttons:" + buttons);
	}

	static bool Seen(Transform t, Transform top)
	{
		for (; t != null && t != top.parent; t = t.parent) if (t.localPosition.sqrMagnitude >= 5000f * 5000f) return false;
		return true;
	}

	static string PathOf(Transform t, Transform top)
	{
		string p = t.name;
		for (t = t.parent; t != null && t != top; t = t.parent) p = t.name + "/" + p;
		return p;
	}
}
