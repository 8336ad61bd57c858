using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene with an empty save folder of its own, as a new player would.
public static class Play
{
	// The game's statics as a new process has them: a start or restart of the game puts them back.
	static readonly Dictionary<FieldInfo, object> fresh = new Dictionary<FieldInfo, object>();

	[ModuleInitializer]
	internal static void Snapshot()
	{
		foreach (Type t in typeof(GameDataManager).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition)
					fresh[f] = Copy(f.GetValue(null));
	}

	static object Copy(object v)
	{
		return v is Array a ? a.Clone() : v;
	}

	static void NewProcess()
	{
		foreach (KeyValuePair<FieldInfo, object> f in fresh)
			f.Key.SetValue(null, Copy(f.Value));
	}

	public static string NewSave()
	{
		string dir = Path.Combine(Path.GetTempPath(), "naval-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		return dir;
	}

	public static void Start(int scene)
	{
		NewSave();
		NewProcess();
		Host.Start(scene);
	}

	// A restart of the game: the prefs are read back from the save file.
	public static void Restart(int scene)
	{
		string dir = Application.persistentDataPath;
		Application.persistentDataPath = dir + "-elsewhere";
		PreviewLabs.PlayerPrefs.GetInt("");
		Application.persistentDataPath = dir;
		NewProcess();
		Host.Start(scene);
	}

	// Saves the campaign as it stands, restarts the game, continues it and loads `level` from the map.
	public static void ContinueAt(GameDataManager gdm, int level)
	{
		gdm.SaveGameData();
		Restart(0);
		Host.Do("tap ContinueGame");
		Host.Do("tap levelButtons[" + level + "]");
		Host.Do("tap LoadLevel");
		Host.Do("frames 10");
	}
}
