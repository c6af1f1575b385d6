// The start: plays the Unity player's part. It registers the scenes, loads scene 0, runs frames and
// turns the player's typed commands into taps, messages, aiming, drags and waiting.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class GameHost
{
	static bool registered;

	// A fresh start of the game, as a new process would be (PlayerPrefs survive through their file).
	public static void Start()
	{
		if (!registered)
		{
			Scenes.Register();
			registered = true;
		}
		Engine.Start(0, Assets.Create);
		Engine.Frame();   // the first frame: every Start has run before the player looks
	}

	// Runs one typed command and the frames after it; returns everything printed meanwhile.
	public static string Run(string commandLine)
	{
		StringWriter output = new StringWriter();
		TextWriter before = Engine.Out;
		Engine.Out = output;
		try
		{
			Execute((commandLine ?? "").Trim(), output);
		}
		finally
		{
			Engine.Out = before;
		}
		return output.ToString();
	}

	static void Execute(string line, TextWriter o)
	{
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		string[] words = Split(line);
		string verb = words[0].ToLowerInvariant();
		string rest = line.Substring(words[0].Length).Trim();
		if (rest.Length > 1 && rest.StartsWith("\"") && rest.EndsWith("\""))
			rest = rest.Substring(1, rest.Length - 2);
		switch (verb)
		{
			case "tap": Tap(rest, o); break;
			case "send": Send(words, o); break;
			case "aim": Aim(rest, o); break;
			case "drag":
				float dx, dy;
				if (words.Length < 3 || !Number(words[1], out dx) || !Number(words[2], out dy))
					o.WriteLine("usage: drag DX DY");
				else
					FingerGestures.SimulateDrag(dx, dy);
				break;
			case "wait":
				float seconds;
				if (words.Length < 2 || !Number(words[1], out seconds))
					o.WriteLine("usage: wait SECONDS");
				else
					Engine.Wait(seconds);
				break;
			case "screen": Screen(o); break;
			case "quit": return;
			default: o.WriteLine("unknown command: " + words[0]); break;
		}
		Engine.Frame();
	}

	// A click on the visible control of that name (names are GameObject names).
	static void Tap(string name, TextWriter o)
	{
		dfControl hidden = null;
		foreach (GameObject go in Engine.Objects)
		{
			if (go == null || go.name != name) continue;
			dfControl c = go.GetComponent<dfControl>();
			if (c == null) continue;
			if (!c.IsVisible || c.Opacity <= 0f) { hidden = c; continue; }
			if (!c.DoClick())
				o.WriteLine("can't tap " + name + ": it is disabled");
			return;
		}
		o.WriteLine(hidden != null ? "can't tap " + name + ": it is not on the screen" : "no control named " + name);
	}

	static void Send(string[] words, TextWriter o)
	{
		if (words.Length < 3) { o.WriteLine("usage: send OBJECT METHOD [ARG]"); return; }
		GameObject go = GameObject.Find(words[1]);
		if (go == null) { o.WriteLine("no object named " + words[1]); return; }
		if (words.Length < 4) { go.SendMessage(words[2]); return; }
		int i; float f;
		if (int.TryParse(words[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) go.SendMessage(words[2], i);
		else if (Number(words[3], out f)) go.SendMessage(words[2], f);
		else go.SendMessage(words[2], words[3]);
	}

	// The player turns the camera to the object.
	static void Aim(string name, TextWriter o)
	{
		GameObject target = GameObject.Find(name);
		Camera cam = Camera.main;
		if (target == null) o.WriteLine("no object named " + name);
		else if (cam == null) o.WriteLine("no camera to aim");
		else cam.transform.LookAt(target.transform.position);
	}

	// Every visible control with its text (and whether it is disabled), one a line; then the music heard.
	static void Screen(TextWriter o)
	{
		foreach (GameObject go in Engine.Objects)
		{
			if (go == null) continue;
			dfControl c = go.GetComponent<dfControl>();
			if (c == null || !c.IsVisible || c.Opacity <= 0f) continue;
			string text = c.DisplayText;
			o.WriteLine((string.IsNullOrEmpty(text) ? go.name : go.name + ": " + text) + (c.IsEnabled ? "" : " [disabled]"));
		}
		foreach (AudioSource music in Scenes.MusicSources)
			if (music != null && music.enabled && !music.mute && music.gameObject.activeInHierarchy)
				o.WriteLine("[music] " + music.clip.name);
	}

	static bool Number(string s, out float f)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	// Words split at spaces; "double quotes" keep a name with spaces together.
	static string[] Split(string line)
	{
		List<string> words = new List<string>();
		StringBuilder w = new StringBuilder();
		bool quoted = false, any = false;
		foreach (char ch in line)
		{
			if (ch == '"') { quoted = !quoted; any = true; continue; }
			if (char.IsWhiteSpace(ch) && !quoted)
			{
				if (any) words.Add(w.ToString());
				w.Clear(); any = false;
				continue;
			}
			w.Append(ch); any = true;
		}
		if (any) words.Add(w.ToString());
		return words.ToArray();
	}
}
