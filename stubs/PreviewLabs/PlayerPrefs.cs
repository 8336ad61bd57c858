// Small working replacement of PreviewLabs' PlayerPrefs script: keys kept in memory, written to
// persistentDataPath/PlayerPrefs.txt on Flush() and read back at first use, so a save survives a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	// File: one key a line, `TYPE:KEY:VALUE`, TYPE one of i f s b; in KEY and VALUE a backslash escapes
	// itself, ':' and line breaks (\n, \r).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string loadedPath;

		static string FilePath
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		// A key stored with another type reads as missing.
		public static int GetInt(string key, int defaultValue = 0)
		{
			return Get(key, defaultValue);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Get(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, defaultValue);
		}

		public static bool GetBool(string key, bool defaultValue = false)
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			Prefs()[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Prefs()[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Prefs()[key] = value ?? "";
		}

		public static void SetBool(string key, bool value)
		{
			Prefs()[key] = value;
		}

		public static void Flush()
		{
			Prefs();
			StringBuilder file = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in prefs)
			{
				object v = kv.Value;
				string type = v is int ? "i" : v is float ? "f" : v is bool ? "b" : "s";
				string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : v is bool ? ((bool)v ? "1" : "0") : Convert.ToString(v, CultureInfo.InvariantCulture);
				file.Append(type).Append(':').Append(Escape(kv.Key)).Append(':').Append(Escape(text)).Append('\n');
			}
			string dir = Path.GetDirectoryName(loadedPath);
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(loadedPath, file.ToString());
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Prefs().TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		// The keys of the current file, read when first asked for or when persistentDataPath has changed.
		static Dictionary<string, object> Prefs()
		{
			string path = FilePath;
			if (path == loadedPath)
				return prefs;
			loadedPath = path;
			prefs = new Dictionary<string, object>();
			if (!File.Exists(path))
				return prefs;
			foreach (string line in File.ReadAllLines(path))
			{
				List<string> f = Split(line);
				if (f.Count != 3)
					continue;
				CultureInfo inv = CultureInfo.InvariantCulture;
				int i;
				float x;
				switch (f[0])
				{
				case "i":
					if (int.TryParse(f[2], NumberStyles.Integer, inv, out i))
						prefs[f[1]] = i;
					break;
				case "f":
					if (float.TryParse(f[2], NumberStyles.Float, inv, out x))
						prefs[f[1]] = x;
					break;
				case "b":
					prefs[f[1]] = f[2] == "1";
					break;
				case "s":
					prefs[f[1]] = f[2];
					break;
				}
			}
			return prefs;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace(":", "\\:").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		// Splits a line at its unescaped ':' and undoes the escapes.
		static List<string> Split(string line)
		{
			List<string> fields = new List<string>();
			StringBuilder cur = new StringBuilder();
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (c == '\\' && i + 1 < line.Length)
				{
					char e = line[++i];
					cur.Append(e == 'n' ? '\n' : e == 'r' ? '\r' : e);
				}
				else if (c == ':')
				{
					fields.Add(cur.ToString());
					cur.Length = 0;
				}
				else
					cur.Append(c);
			}
			fields.Add(cur.ToString());
			return fields;
		}
	}
}
