// The host that plays Unity's part: builds each scene in code with what Unity's scene file would hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// Scene objects by name, with the field names that point at a differently named object.
	public static readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();
	static readonly Dictionary<string, object> assets = new Dictionary<string, object>();
	static readonly Dictionary<Type, Component> singles = new Dictionary<Type, Component>();
	// Time.frameCount when the scene was built: it is on screen once a frame has run (its Start methods).
	public static int BuiltAt;

	// Fields that hold an object of another name (or a part of it) in the scene.
	static readonly Dictionary<string, string> alias = new Dictionary<string, string> {
		{ "GUICameraObject", "GUICamera" }, { "HUDCameraObject", "HUDCamera" }, { "oceantiles", "MainCamera" },
		{ "oceanposition", "oceanplane" }, { "oceanrenderer", "oceanhigh" }, { "oceanRenderer", "oceanhigh" },
		{ "oceanblending", "oceanhigh" }, { "oceanwind", "oceanhigh" }, { "oceansmallrenderer", "oceansmall" },
		{ "oceansmallRenderer", "oceansmall" }, { "levelSelectionPanel", "Level Selection" }
	};

	// Array lengths as the code indexes them (the declared sizes are too small or absent).
	static readonly Dictionary<string, int> sizes = Table(
		"StarsPerLevel=91 levelButtons=91 uiinfoButtons=10 bearinglabels=10 shipStatBars=10 optionButtons=6 nextprevaction=2 "
		+ "statusDisplay=6 pointsDisplay=10 historyReadout=6 victoryStars=3 reporticons=12 reportflags=12 lands=9 landpos=12 "
		+ "playerreporttext=3 enemyreporttext=3 shipsOnLevelIcons=3 achievementinfoButtons=47 achievementButtons=47 "
		+ "ambientcolors=10 primarycolors=10 oceanmaincolors=10 oceanemissioncolors=10 oceanfarcolors=10 oceanlightcolors=10 "
		+ "oceandarkcolors=10 terraincolors=10 skyboxReflections=10 fleetinfoButtons=33 buyToggles=33", int.Parse);

	// Controls held by a field and the method they invoke.
	static readonly Dictionary<string, string> binds = Table(
		"VolumeSlider=VolumeUpdate MusicSlider=MusicUpdate CameraSlider=CameraSensUpdate combatmusicbutton=CombatMusic "
		+ "optionButtons[0]=SetOptionText optionButtons[1]=SetOptionNav optionButtons[3]=SetOptionFleet optionButtons[5]=SetOptionShells "
		+ "HeadingSlider=SolutionUpdate ElevationSlider=SolutionUpdate HeadingSliderAircraft=SolutionUpdate "
		+ "ElevationSliderAircraft=SolutionUpdate RudderSlider=SolutionUpdate telegraph=SolutionUpdate finetunesliders=SetRotationOrigin "
		+ "shotHistoryButton=FireControlHistory firecontrol=FireControl followIJNButton=FollowIJN fireActionButton=DoAction "
		+ "moveActionButton=DoAction launchActionButton=DoAction doneActionButton=DoAction completeActionText=CompleteAction "
		+ "bombbutton=DropBomb rosterbutton=EnemyRoster tutorialpanel=DismissTutorial nextprevaction[0]=NextAction "
		+ "nextprevaction[1]=PrevAction cancelprojectilebutton=CancelProjectile", s => s);

	// Toggle state names (autoNext's state number is its delay in seconds).
	static readonly Dictionary<string, string[]> states = Table(
		"telegraph=Ahead_Full|Ahead_Half|Ahead_Slow|All_Stop autoNext=Manual|1_s|2_s|3_s followIJNButton=Follow_and_Rotate|Follow|Off "
		+ "optionButtons[0]=NORMAL|EASY|ARCADE optionButtons[1]=Basic|Full optionButtons[3]=USN|IJN optionButtons[5]=Shell_Drift|Auto-Converge "
		+ "graphicsdetailbutton=High|Medium|Low graphicsQuality=High|Medium|Low combatmusicbutton=On|Off combatMusic=On|Off "
		+ "finetunesliders=Coarse|Fine shotHistoryButton=Off|On firecontrol=Off|On", s => s.Replace('_', ' ').Split('|'));

	static readonly Dictionary<string, float> slider = Table(
		"VolumeSlider=1 MusicSlider=0.75 CameraSlider=0.5 HeadingSlider=0.5 HeadingSliderAircraft=0.5 ElevationSliderAircraft=0.5 RudderSlider=0.5",
		s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture));

	static Dictionary<string, T> Table<T>(string s, Func<string, T> parse)
	{
		return s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')).ToDictionary(p => p[0], p => parse(p[1]));
	}

	// Engine.LevelLoader: builds scene n (0 main/campaign/battle, 1 help, 2 skirmish, 3 full version).
	public static void Build(int n)
	{
		Named.Clear();
		assets.Clear();
		singles.Clear();
		BuiltAt = Time.frameCount;
		if (n > 3)
		{
			Console.WriteLine("scene " + n + " is not built yet");
			return;
		}
		Engine.BeginScene();
		if (n == 0 || n == 2)
			MainScene();
		else
			Help(n == 3);
		if (n == 2)
			Skirmish();
		Engine.EndScene();
	}

	// Scene 2: scene 0's battle scripts with the skirmish set-up (toggles for the weather, the navy, the ships and
	// two players, and a start button).
	static void Skirmish()
	{
		SkirmishManager skirmish = Script<SkirmishManager>("SkirmishManager");
		Wire(skirmish);
		skirmish.twoPlayer.states = new[] { "One Player", "Two Players" };
		skirmish.weatherType.states = new[] { "Sunny", "Sunny 1", "Sunny 2", "Sunny 3", "Overcast 1", "Overcast 2", "Eerie", "Sunset", "Moonlight", "Starry" };
		skirmish.navy.states = new[] { "USN", "IJN" };
		skirmish.navy.SetValueChangedDelegate(c => ShipNames(skirmish));
		ShipNames(skirmish);
		Buttons(skirmish, "StartSkirmish");
		// The campaign's controls are not in the skirmish scene; the objects stay for the code that updates them.
		foreach (string name in "NewGame ContinueGame LoadLevel BringInFleetManager".Split(' ').Concat(Enumerable.Range(0, sizes["levelButtons"]).Select(i => "levelButtons[" + i + "]")))
			Obj(name).SetActive(false);
	}

	// The ship toggles' states are the seven ships of the chosen navy (the enemies' of the other) by name.
	static void ShipNames(SkirmishManager s)
	{
		string[] names = s.gamedatamanager.shipdata_names.Take(14).Select(n => n.Substring(4)).ToArray();
		string[] own = names.Skip(s.navy.StateNum * 7).Take(7).ToArray(), enemy = names.Skip(7 - s.navy.StateNum * 7).Take(7).ToArray();
		s.ship.states = own;
		s.escort1.states = s.escort2.states = own.Append("None").ToArray();
		s.enemy1.states = enemy;
		s.enemy2.states = s.enemy3.states = enemy.Append("None").ToArray();
	}

	// Scene 1 (and 3, with the full-version panel in): help, options and achievements.
	static void Help(bool full)
	{
		HelpFunctions help = Script<HelpFunctions>("HelpFunctions");
		foreach (string name in "VolumeSlider MusicSlider CameraSlider combatMusic graphicsQuality SaveOptions RestoreDefault DismissMain".Split(' '))
			Under(name, "helpoptions");
		Under("DismissFullMain", "fullVersionMain");
		Obj("GUICamera").AddComponent<Camera>().depth = 2;
		Wire(help);
		help.achievementvalues = Enumerable.Range(0, 47).Select(i => i == 33 || i == 44 || i == 45 ? 0 : 10).ToArray();
		Buttons(help, "SaveOptions RestoreDefault ReturnToMain DismissMain VolumeUpdate MusicUpdate AchieveInit OpenFacebook OpenAppStore DismissFullMain");
		Inspector();
		if (full)
			help.fullVersionMain.transform.localPosition = help.fullVersionMain.inPosition;
	}

	static T Script<T>(string name) where T : Component
	{
		T s = Obj(name).AddComponent<T>();
		singles[typeof(T)] = s;
		return s;
	}

	static GameObject Obj(string name, Transform parent = null)
	{
		string real;
		if (!alias.TryGetValue(name, out real))
			real = name;
		GameObject go;
		if (!Named.TryGetValue(real, out go))
		{
			go = new GameObject(real);
			Named[real] = go;
			if (parent != null)
				go.transform.parent = parent;
		}
		Named[name] = go;
		return go;
	}

	// Places a control (each control of an array field) under the object the game hides or moves it with.
	static void Under(string name, string parent)
	{
		int n;
		if (!sizes.TryGetValue(name, out n))
			Obj(name, Obj(parent).transform);
		for (int i = 0; i < n; i++)
			Obj(name + "[" + i + "]", Obj(parent).transform);
	}

	static bool IsNull(object o)
	{
		return o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null);
	}

	// Fills every empty public field of a scene script that holds a scene object, as the inspector would.
	static void Wire(Component script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			object v = f.GetValue(script);
			if (!t.IsArray)
			{
				if (typeof(UnityEngine.Object).IsAssignableFrom(t) && IsNull(v))
					f.SetValue(script, Make(t, f.Name));
				continue;
			}
			Type e = t.GetElementType();
			if (!typeof(UnityEngine.Object).IsAssignableFrom(e) && e != typeof(Color) && e != typeof(Color32))
				continue;
			Array a = (Array)v;
			int n;
			if (!sizes.TryGetValue(f.Name, out n))
				n = a == null ? 0 : a.Length;
			if (a == null || a.Length < n)
			{
				Array b = Array.CreateInstance(e, n);
				if (a != null)
					Array.Copy(a, b, a.Length);
				f.SetValue(script, a = b);
			}
			for (int i = 0; i < n; i++)
			{
				if (e == typeof(Color) || e == typeof(Color32))
					a.SetValue(Shade(f.Name, i, e), i);
				else if (IsNull(a.GetValue(i)))
					a.SetValue(Make(e, f.Name + "[" + i + "]"), i);
			}
		}
	}

	static object Make(Type t, string name)
	{
		if (t == typeof(GameObject))
			return Obj(name);
		if (t == typeof(Transform))
			return Obj(name).transform;
		if (!typeof(Component).IsAssignableFrom(t))
			return Asset(t, name);
		Component c;
		if (singles.TryGetValue(t, out c))
			return c;
		GameObject go = Obj(name);
		c = go.GetComponent(t);
		if (c != null)
			return c;
		if (t.IsAbstract)
			t = t.Assembly.GetTypes().Where(x => t.IsAssignableFrom(x) && !x.IsAbstract).OrderBy(x => x.Name.StartsWith("Mesh") ? 0 : 1).First();
		c = go.AddComponent(t);
		if (t.Assembly == typeof(HelpFunctions).Assembly)
			Wire(c);
		return c;
	}

	// Materials and other assets: one per field name, shared by the scripts that name it.
	static object Asset(Type t, string name)
	{
		object a;
		if (assets.TryGetValue(name, out a))
			return a;
		BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		ConstructorInfo c = t.GetConstructor(any, null, Type.EmptyTypes, null) ?? t.GetConstructor(any, null, new[] { typeof(string) }, null);
		a = c == null ? null : c.Invoke(c.GetParameters().Length == 0 ? null : new object[] { name });
		if (a != null)
			((UnityEngine.Object)a).name = name;
		return assets[name] = a;
	}

	// Colours by weather id: day 0-3, overcast 4-7, night 8-9; ocean colours blue, the others grey.
	static object Shade(string field, int weather, Type type)
	{
		float b = weather > 7 ? 0.2f : weather > 3 ? 0.5f : 0.9f;
		Color c = field.StartsWith("ocean") ? new Color(0.15f * b, 0.35f * b, 0.5f * b, 1) : field == "terraincolors" ? new Color(0.45f * b, 0.5f * b, 0.3f * b, 1) : new Color(b, b, b, 1);
		return type == typeof(Color) ? c : (object)new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), 255);
	}

	// The buttons of a script's methods: a control that a field holds is bound to its method, and the method's
	// name leads to it; a method no field's control invokes gets a button of its own, named after it.
	static void Buttons(MonoBehaviour script, string methods)
	{
		foreach (string m in methods.Split(' '))
		{
			if (script.GetType().GetMethod(m, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) == null)
				Console.WriteLine("host: " + script.GetType().Name + " has no method " + m);
			string[] held = binds.Where(kv => kv.Value == m && Named.ContainsKey(kv.Key)).Select(kv => kv.Key).ToArray();
			foreach (string name in held.DefaultIfEmpty(m))
			{
				GameObject go = Obj(name);
				UIControl c = go.GetComponent<UIControl>() ?? go.AddComponent<UIButton>();
				c.scriptWithMethodToInvoke = script;
				c.methodToInvoke = m;
			}
			if (held.Length > 0 && !Named.ContainsKey(m))
				Named[m] = Named[held[0]];
		}
	}

	// Inspector values of the scene's controls: panel positions (out at start but the HUD, which the HUD camera
	// shows in battle), toggle states, slider values.
	static void Inspector()
	{
		foreach (KeyValuePair<string, GameObject> kv in Named.ToArray())
		{
			if (kv.Key != kv.Value.name)
				continue;
			UIPanel p = kv.Value.GetComponent<UIPanel>();
			if (p != null)
			{
				p.inPosition = new Vector3(0, kv.Key == "HUD" ? 50 : 0, 0);
				p.outPosition = new Vector3(0, -1000, 0);
				p.transform.localPosition = kv.Key == "HUD" ? p.inPosition : p.outPosition;
			}
			UIStateToggleBtn t = kv.Value.GetComponent<UIStateToggleBtn>();
			string[] names;
			if (t != null && states.TryGetValue(kv.Key, out names))
				t.states = names;
			UISlider s = kv.Value.GetComponent<UISlider>();
			float f;
			if (s != null && slider.TryGetValue(kv.Key, out f))
				s.Value = f;
		}
	}
}
