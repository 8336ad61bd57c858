// The host that plays Unity's part: it loads scenes, runs frames and passes a player's commands to the controls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host
{
	struct View { public string text; public bool shown, enabled; public int state; public float value; }

	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	static Host()
	{
		UIPanel.Transitioned += (panel, transition) => Console.WriteLine(panel.gameObject.name + ": " + transition);
	}

	public static void Start(int scene = 0)
	{
		Engine.Reset();
		Engine.LevelLoader = Scenes.Build;
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	// Writes the texts on screen (every shown control with a text), one `NAME: "text"` a line.
	public static string Screen()
	{
		return Capture(() => {
			foreach (GameObject go in Tracked())
			{
				View v = Look(go);
				if (v.shown && !string.IsNullOrEmpty(v.text))
					Console.WriteLine(go.name + ": " + Quote(v.text));
			}
		});
	}

	public static string Do(string command)
	{
		return Capture(() => {
			try
			{
				Run(Regex.Matches(command, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray());
			}
			catch (Exception e)
			{
				Report(e);
			}
		});
	}

	// A name that several controls answer to (a method that several fields' controls invoke) finds the one on screen.
	public static GameObject Find(string name)
	{
		GameObject go;
		if (Scenes.Named.TryGetValue(name, out go) && go != null)
			return OnScreen(go.transform) ? go : Scenes.Named.Values.FirstOrDefault(o => o != null && OnScreen(o.transform)
				&& o.GetComponent<UIControl>() != null && o.GetComponent<UIControl>().methodToInvoke == name) ?? go;
		return Engine.Objects.FirstOrDefault(o => o.name == name);
	}

	public static T Get<T>(string name) where T : Component
	{
		GameObject go = Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	// Prints an exception as the engine prints one a script throws: the message, then where it was thrown.
	public static void Report(Exception e)
	{
		while (e is TargetInvocationException && e.InnerException != null)
			e = e.InnerException;
		Console.WriteLine(e.GetType().Name + ": " + e.Message);
		StackFrame at = new StackTrace(e, true).GetFrames().FirstOrDefault(f => f.GetFileName() != null);
		if (at != null)
			Console.WriteLine("  at " + at.GetMethod().DeclaringType + "." + at.GetMethod().Name + " in " + Path.GetFileName(at.GetFileName()) + ":" + at.GetFileLineNumber());
	}

	static void Run(string[] a)
	{
		if (a.Length == 0)
			return;
		if (a[0] == "show")
		{
			foreach (string name in a.Skip(1))
				Console.WriteLine(name + " = " + Show(name));
			return;
		}
		Dictionary<GameObject, View> before = Snap();
		int frames = 1;
		try
		{
			frames = Act(a);
		}
		catch (Exception e)
		{
			Report(e);
		}
		Diff(before, before = Snap());
		for (int i = 0; i < frames && !Engine.quit; i++)
		{
			Engine.Frame();
			Diff(before, before = Snap());
		}
	}

	// Does what the command says; returns how many frames to run after it (none when it found nothing to do).
	static int Act(string[] a)
	{
		switch (a[0] + " " + (a.Length - 1))
		{
			case "tap 1":
				// A touch on a ship or island: the touch code's ray meets its Select Handle and sends it SetCamera.
				SetCameraTarget handle = Find(a[1]) == null ? null : Find(a[1]).GetComponentInChildren<SetCameraTarget>();
				if (handle != null)
				{
					handle.SendMessage("SetCamera");
					return 1;
				}
				UIControl control = Need<UIControl>(a[1]);
				if (control == null)
					return 0;
				if (!control.controlIsEnabled)
					Console.WriteLine(a[1] + " is disabled");
				control.Tap();
				return 1;
			case "slide 2":
				UISlider slider = Need<UISlider>(a[1]);
				if (slider == null)
					return 0;
				slider.Value = float.Parse(a[2], inv);
				slider.OnChanged();
				return 1;
			case "toggle 2":
				UIStateToggleBtn toggle = Need<UIStateToggleBtn>(a[1]);
				if (toggle == null)
					return 0;
				int state;
				if (int.TryParse(a[2], out state))
					toggle.SetToggleState(state);
				else
					toggle.SetToggleState(a[2]);
				toggle.OnChanged();
				return 1;
			case "frames 1":
				return int.Parse(a[1], inv);
			case "wait 1":
				return (int)Math.Round(float.Parse(a[1], inv) / Engine.step);
			case "scene 1":
				Application.LoadLevel(int.Parse(a[1], inv));
				return 1;
		}
		Console.WriteLine("unknown command: " + string.Join(" ", a));
		return 0;
	}

	static T Need<T>(string name) where T : Component
	{
		T c = Get<T>(name);
		if (c == null)
			Console.WriteLine("no " + (typeof(T) == typeof(UIControl) ? "control" : typeof(T).Name) + " named " + name);
		else if (!OnScreen(c.transform))
		{
			Console.WriteLine(name + " is not on screen");
			return null;
		}
		return c;
	}

	// A touch reaches a control only on screen: it and its parents active and shown, no panel it sits on dismissed,
	// and no holder at the places the code puts them away (the dialogue box and end screen at y -250, the roster
	// and the HUD at z -500).
	static bool OnScreen(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			SpriteRoot sprite = t.GetComponent<SpriteRoot>();
			UIPanel panel = t.GetComponent<UIPanel>();
			if (!t.gameObject.activeSelf || sprite != null && sprite.IsHidden() || panel != null && t.localPosition == panel.outPosition
				|| t.position.y == -250 || t.localPosition.z == -500)
				return false;
		}
		return true;
	}

	static string Show(string name)
	{
		GameObject go = Find(name);
		if (go == null)
			return "no such object";
		UIStateToggleBtn t = go.GetComponent<UIStateToggleBtn>();
		UISlider sl = go.GetComponent<UISlider>();
		UIControl b = go.GetComponent<UIControl>();
		SpriteText st = go.GetComponent<SpriteText>();
		PackedSprite ps = go.GetComponent<PackedSprite>();
		UIPanel p = go.GetComponent<UIPanel>();
		View v = Look(go);
		string hidden = (v.shown ? "" : " (hidden)") + (v.enabled ? "" : " (disabled)");
		if (t != null)
			return State(t) + hidden;
		if (sl != null)
			return Num(sl.Value) + hidden;
		if (b != null || st != null)
			return Quote(b != null ? b.Text : st.Text) + hidden;
		if (ps != null)
			return ps.CurAnimIndex + hidden;
		Vector3 at = go.transform.localPosition;
		if (p != null && at == p.inPosition)
			return "in";
		if (p != null && at == p.outPosition)
			return "out";
		at = go.transform.position;
		return "(" + Num(at.x) + ", " + Num(at.y) + ", " + Num(at.z) + ")";
	}

	static string State(UIStateToggleBtn t)
	{
		int n = t.StateNum;
		return t.states != null && n >= 0 && n < t.states.Length ? n + " (" + t.states[n] + ")" : n.ToString();
	}

	// The objects the scene holds (not prefab copies): the ones a player looks at, once the scene has run a frame.
	static IEnumerable<GameObject> Tracked()
	{
		return Scenes.Named.Values.Where(go => go != null && Time.frameCount > Scenes.BuiltAt).Distinct();
	}

	static View Look(GameObject go)
	{
		UIStateToggleBtn t = go.GetComponent<UIStateToggleBtn>();
		UISlider sl = go.GetComponent<UISlider>();
		UIControl b = go.GetComponent<UIControl>();
		SpriteText st = go.GetComponent<SpriteText>();
		SpriteRoot sprite = go.GetComponent<SpriteRoot>();
		return new View {
			text = b != null && sl == null ? b.Text : st != null ? st.Text : null,
			shown = go.activeSelf && (sprite == null || !sprite.IsHidden()),
			enabled = b == null || b.controlIsEnabled,
			state = t != null ? t.StateNum : 0,
			value = sl != null ? sl.Value : 0
		};
	}

	static Dictionary<GameObject, View> Snap()
	{
		Dictionary<GameObject, View> views = new Dictionary<GameObject, View>(ReferenceEqualityComparer.Instance);
		foreach (GameObject go in Tracked())
			views[go] = Look(go);
		return views;
	}

	static void Diff(Dictionary<GameObject, View> before, Dictionary<GameObject, View> after)
	{
		foreach (KeyValuePair<GameObject, View> kv in after)
		{
			string name = kv.Key.name;
			View now = kv.Value, was;
			if (!before.TryGetValue(kv.Key, out was))
			{
				if (now.shown && !string.IsNullOrEmpty(now.text))
					Console.WriteLine(name + ": " + Quote(now.text));
				continue;
			}
			if (now.shown != was.shown)
				Console.WriteLine(name + ": " + (now.shown ? "shown" : "hidden"));
			if (now.enabled != was.enabled)
				Console.WriteLine(name + ": " + (now.enabled ? "enabled" : "disabled"));
			if ((now.text ?? "") != (was.text ?? ""))
				Console.WriteLine(name + ": " + Quote(was.text) + " -> " + Quote(now.text));
			if (now.state != was.state)
				Console.WriteLine(name + ": state " + was.state + " -> " + State(kv.Key.GetComponent<UIStateToggleBtn>()));
			if (now.value != was.value)
				Console.WriteLine(name + ": " + Num(was.value) + " -> " + Num(now.value));
		}
	}

	static string Quote(string s)
	{
		return "\"" + (s ?? "").Replace("\n", "\\n") + "\"";
	}

	static string Num(float f)
	{
		return f.ToString("0.###", inv);
	}

	// Runs `act` with Console.Out copied into a string, which it returns.
	static string Capture(Action act)
	{
		TextWriter was = Console.Out;
		Tee tee = new Tee(was);
		Console.SetOut(tee);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(was);
		}
		return tee.Copy.ToString();
	}

	class Tee : TextWriter
	{
		public readonly StringWriter Copy = new StringWriter();
		readonly TextWriter to;
		public Tee(TextWriter to) { this.to = to; }
		public override Encoding Encoding { get { return to.Encoding; } }
		public override void Write(char c) { to.Write(c); Copy.Write(c); }
		public override void Write(string s) { to.Write(s); Copy.Write(s); }
	}
}
