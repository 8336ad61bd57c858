using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene with an empty save folder of its own, as a new player would.
public static class Play
{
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
		Host.Start(scene);
	}

	// A restart of the game: the prefs are read back from the save file.
	public static void Restart(int scene)
	{
		string dir = Application.persistentDataPath;
		Application.persistentDataPath = dir + "-elsewhere";
		PreviewLabs.PlayerPrefs.HasKey("");
		Application.persistentDataPath = dir;
		Host.Start(scene);
	}
}
