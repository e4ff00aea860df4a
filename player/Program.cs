// The player: does Unity's part of starting the game and nothing more. It points the server setting at GAME_SERVER_URL,
// else starts the game server stand-in on 127.0.0.1 and points it there, loads the first scene (built by the game's
// GameScene), runs frames in real time, and reads commands from standard input (see Usage) until the game quits.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main()
	{
		Engine.LogOutput = Console.Out;
		Boot();
		// The loop ends when the game asks to quit, when input ends (ReadLine gives null) or on
		// "quit". Checking quitRequested first means nothing more is read once the game has quit.
		for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null && Command(line.Trim(), Console.Out);) { }
		if (Application.quitRequested) Console.WriteLine("the game quit");
		return 0;
	}

	// The server (GAME_SERVER_URL, else a stand-in started here), scenes, prefabs; then the logo scene, which loads "game"; returns once the game scene has run two seconds (its first server replies are in).
	public static void Boot()
	{
		// An unset and an empty GAME_SERVER_URL both start the local server. Stop reads the same
		// setting, so it must not change between Boot and Stop.
		ServerLogic.ServerURL = string.IsNullOrEmpty(ServerSetting) ? GameServer.Server.Start(0) : ServerSetting;
		Engine.Scenes[GameScene.LOGO] = GameScene.Logo;
		Engine.Scenes[GameScene.GAME] = GameScene.Game;
		// This is hooked before the logo scene loads, so placeholders created by the first scene
		// are filled too. Stop unhooks it.
		Resources.PlaceholderCreated += GameScene.FillPrefab;
		SceneManager.LoadScene(GameScene.LOGO);
		// The wait is capped at 1000 frames; with a frame time of 0.02 s that is 20 s. If "game"
		// never becomes active, Boot still goes on to the two-second wait.
		for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name != GameScene.GAME; i++) Frame();
		Wait(2f);
	}

	static string ServerSetting => Environment.GetEnvironmentVariable("GAME_SERVER_URL");

	// Ends the start; a server of its own stops with it, one named by GAME_SERVER_URL goes on.
	public static void Stop()
	{
		Resources.PlaceholderCreated -= GameScene.FillPrefab;
		if (string.IsNullOrEmpty(ServerSetting)) GameServer.Server.Stop();
		Engine.Reset();
	}

	// One frame, paced so that game time never runs ahead of real time (server replies come over real HTTP).
	static void Frame()
	{
		// The due time is taken before the step, so the step's own run time counts toward the
		// frame. A step that overruns gets no sleep, and no catch-up later.
		long due = clock.ElapsedMilliseconds + (long)(Engine.FrameTime * 1000);
		Engine.Step();
		int rest = (int)(due - clock.ElapsedMilliseconds);
		if (rest > 0) Thread.Sleep(rest);
	}
	static readonly Stopwatch clock = Stopwatch.StartNew();

	public static void Wait(float seconds)
	{
		// The frame count is rounded: 0.5 s at 0.02 s a frame gives 25 frames. A wait under half a
		// frame, or a negative one, runs no frame.
		for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && !Application.quitRequested; i++) Frame();
	}

	const string Usage = "commands: tap <object path> | type <object path> <text> | swipe left|right|up|down | touch | wait <seconds> | show | quit";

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
			// The invariant culture means "0.5" parses whatever the machine's locale; "0,5" is
			// rejected.
			case "wait": if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float secs)) Wait(secs); else o.WriteLine(Usage); break;
			case "tap":
				// The frame lets the game react to the click before the next command is read.
				if (UICamera.Click(Find(arg))) Frame();
				else o.WriteLine("no active object " + arg);
				break;
			case "type": if (!Type(arg)) o.WriteLine("no active input field in " + arg); break;
			case "touch": Finger(Vector2.zero); break;
			case "swipe":
				int way = Array.IndexOf(new[] { "left", "right", "up", "down" }, arg);
				if (way < 0) o.WriteLine("swipe left|right|up|down");
				else Finger(new[] { new Vector2(-100f, 0f), new Vector2(100f, 0f), new Vector2(0f, 100f), new Vector2(0f, -100f) }[way]);
				break;
			default: o.WriteLine(Usage); break;
		}
		return true;
	}

	// An object by its path, as GameObject.Find does; "name[n]" in the path is the n-th active child of that name (as show lists them).
	static GameObject Find(string path)
	{
		// The cut is the last '/' before the first '['. GameObject.Find takes the part before it;
		// the rest is walked child by child. "/UI Root/P/B[2]/L" finds "/UI Root/P", then the
		// second active B, then the first active L. An index with no '/' before it goes to
		// GameObject.Find unchanged.
		int cut = path.IndexOf('[') < 0 ? -1 : path.LastIndexOf('/', path.IndexOf('['));
		if (cut < 0) return GameObject.Find(path);
		GameObject go = GameObject.Find(path.Substring(0, cut));
		foreach (string part in path.Substring(cut + 1).Split('/'))
		{
			if (go == null) return null;
			Match m = Regex.Match(part, @"^(.*)\[(\d+)\]$");
			string name = m.Success ? m.Groups[1].Value : part;
			// Indexes count from 1. "[0]" never matches, because --n skips past zero.
			int n = m.Success ? int.Parse(m.Groups[2].Value) : 1;
			Transform parent = go.transform;
			go = null;
			foreach (Transform c in parent)
				if (c.name == name && c.gameObject.activeInHierarchy && --n == 0) { go = c.gameObject; break; }
		}
		return go;
	}

	// What a player types: the finger picks the field (NGUI's press and click), the text becomes its value (its label shows it).
	// The path may hold spaces: it is the shortest start of the line that names an active input field; the rest is the text.
	static bool Type(string arg)
	{
		// The last pass, with i equal to the length, tries the whole argument as the path with
		// empty text.
		for (int i = 0; i <= arg.Length; i++)
		{
			if (i < arg.Length && arg[i] != ' ') continue;
			GameObject go = Find(arg.Substring(0, i));
			if (go == null || go.GetComponent<UIInput>() == null) continue;
			UICamera.Click(go);
			go.GetComponent<UIInput>().value = i < arg.Length ? arg.Substring(i + 1) : "";
			Frame();
			return true;
		}
		return false;
	}

	// A finger on the middle of the screen: down, along `move` in two steps (a swipe), up; Input reports one touch a frame.
	static void Finger(Vector2 move)
	{
		Vector2 at = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Input.Fingers.Enqueue(new[] { new Touch { position = at, phase = TouchPhase.Began } });
		if (move != Vector2.zero)
		{
			Input.Fingers.Enqueue(new[] { new Touch { position = at + move * 0.5f, phase = TouchPhase.Moved } });
			Input.Fingers.Enqueue(new[] { new Touch { position = at + move, phase = TouchPhase.Moved } });
		}
		Input.Fingers.Enqueue(new[] { new Touch { position = at + move, phase = TouchPhase.Ended } });
		while (Input.Fingers.Count > 0) Frame();
	}

	// What a player reads: the current panel (in a run, the hero's lane and the weapon in its hand), then each active panel or
	// window under the UI root (and its pop-up root) with its label texts, input fields and buttons. Objects moved far off
	// screen (how the game hides dialogs) or scaled to nothing are not seen.
	public static void Show(TextWriter o)
	{
		GameObject root = GameObject.Find("/UI Root");
		if (root == null) { o.WriteLine("(no UI)"); return; }
		o.WriteLine("panel " + UILogic.m_pIns.CurPanelName);
		if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
		{
			Weapon weapon = RoleControl.m_pIns.CurHero.WeaponRoot.GetComponentInChildren<Weapon>();
			o.WriteLine("hero " + RoleControl.m_pIns.CurRowType + " lane" + (weapon != null ? ", weapon in hand: " + weapon.name : ""));
		}
		var panels = new HashSet<GameObject>();
		foreach (PANEL_NAME p in Enum.GetValues(typeof(PANEL_NAME))) if (UILogic.m_pIns.GetPanel(p) != null) panels.Add(UILogic.m_pIns.GetPanel(p).gameObject);
		Transform pop = root.transform.Find("PopPackage");
		// The pop-up root is left out here and listed after the others, with each of its pop-up
		// windows on its own.
		foreach (Transform w in root.transform) if (w != pop) ShowWindow(w, panels.Contains(w.gameObject), o);
		if (pop == null) return;
		ShowWindow(pop, false, o);
		// Children that carry a UIButton are the pop-up root's own buttons; ShowWindow(pop) has
		// already listed them.
		foreach (Transform w in pop) if (w.GetComponent<UIButton>() == null) ShowWindow(w, false, o);
	}

	// A panel is always listed; another window when it has text to read, a field to type into or a button. The pop-up root
	// holds the windows that pop up (listed on their own) and its own buttons.
	static void ShowWindow(Transform w, bool panel, TextWriter o)
	{
		if (!w.gameObject.activeInHierarchy) return;
		var labels = new StringWriter();
		string buttons = "", inputs = "";
		foreach (UILabel l in w.GetComponentsInChildren<UILabel>())
			if (l.text.Length > 0 && Seen(l.transform, w)) labels.WriteLine("  " + PathOf(l.transform, w) + ": " + l.text.Replace("\n", " / "));
		foreach (UIButton b in w.GetComponentsInChildren<UIButton>())
			if (Seen(b.transform, w)) buttons += " " + PathOf(b.transform, w);
		foreach (UIInput i in w.GetComponentsInChildren<UIInput>())
			if (Seen(i.transform, w)) inputs += " " + PathOf(i.transform, w);
		if (!panel && labels.ToString().Length == 0 && inputs.Length == 0 && buttons.Length == 0) return;
		o.WriteLine(PathOf(w, null));
		o.Write(labels);
		if (inputs.Length > 0) o.WriteLine("  input fields:" + inputs);
		if (buttons.Length > 0) o.WriteLine("  buttons:" + buttons);
	}

	static bool Seen(Transform t, Transform top)
	{
		// Under the pop-up root only direct children count. Deeper ones belong to pop-up windows,
		// which are listed separately.
		if (top.name == "PopPackage" && t.parent != top) return false; // inside a window that popped up
		if (UICamera.ScaledAway(t)) return false;
		// The check runs from t up to top, top included. It compares squares, so 5000 units from
		// the parent becomes 25,000,000.
		for (; t != null && t != top.parent; t = t.parent) if (t.localPosition.sqrMagnitude >= 5000f * 5000f) return false;
		return true;
	}

	static string PathOf(Transform t, Transform top)
	{
		string p = Indexed(t);
		if (t == top) return p;
		for (t = t.parent; t != null && t != top; t = t.parent) p = Indexed(t) + "/" + p;
		return p;
	}

	// One of several active objects of the same name under one parent is told apart by its place among them: name[n].
	static string Indexed(Transform t)
	{
		// Root objects never get an index.
		if (t.parent == null) return t.name;
		int n = 0, at = 0;
		foreach (Transform c in t.parent)
			if (c.name == t.name && c.gameObject.activeInHierarchy) { n++; if (c == t) at = n; }
		// The index counts from 1 among active namesakes only, as Find reads it.
		return n > 1 ? t.name + "[" + at + "]" : t.name;
	}
}
