// Stand-in for the Unity engine (UnityEngine.dll): audio, renderers, materials, cameras, particles, resources, input and screen (state only).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		float vol = 1f, pitchValue = 1f;
		[NonSerialized] bool playing;
		[NonSerialized] internal AudioClip lastOneShot;

		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public float pitch { get { return pitchValue; } set { pitchValue = value; } }
		public bool isPlaying { get { return playing && enabled && go.activeInHierarchy; } }

		public void Play() { playing = enabled && go.activeInHierarchy; }
		public void Stop() { playing = false; }
		/// <summary>
		/// This stub only records the clip and leaves the playing flag alone, so isPlaying stays
		/// false after a one-shot; in Unity, isPlaying reports true while a one-shot sound plays.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }

		internal override void EngineAwake() { if (playOnAwake && clip != null && enabled) playing = true; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Texture : Object { }
	public class Cubemap : Texture { }
	public class Mesh : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		internal Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.props) props[p.Key] = p.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string name, Color value) { props[name] = value; }
		public void SetFloat(string name, float value) { props[name] = value; }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public void SetVector(string name, Vector4 value) { props[name] = value; }
		public Color GetColor(string name) { return props.TryGetValue(name, out object v) && v is Color c ? c : Color.white; }
		public float GetFloat(string name) { return props.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public Texture GetTexture(string name) { return props.TryGetValue(name, out object v) ? v as Texture : null; }
	}

	public class Renderer : Component
	{
		bool enabledFlag = true;
		Material shared;
		[NonSerialized] bool instanced;

		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }

		// As in Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!instanced)
				{
					shared = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material("Default-Diffuse (Instance)");
					instanced = true;
				}
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}

	public class ParticleRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = true; }
		public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = false; }
		/// <summary>
		/// The body is empty in this stub; Unity removes every live particle from the system.
		/// </summary>
		public void Clear() { }

		internal override void EngineAwake() { if (playOnAwake) playing = true; }
	}

	public class ParticleEmitter : Component
	{
		bool enabledFlag = true;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public bool emit = true;
		public float minEmission = 50f, maxEmission = 50f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, depth, nearClipPlane = 0.3f;
		public bool orthographic;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.cameras)
					if (!c.destroyed && c.enabled && c.go.Live && c.go.activeInHierarchy && c.go.tag == "MainCamera") return c;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float w = rect.width * Screen.width, h = rect.height * Screen.height;
			float px = (position.x - rect.x * Screen.width) / w * 2f - 1f;
			float py = (position.y - rect.y * Screen.height) / h * 2f - 1f;
			float aspect = w / h;
			Vector3 local;
			Vector3 dir;
			if (orthographic)
			{
				local = new Vector3(px * orthographicSize * aspect, py * orthographicSize, nearClipPlane);
				dir = Vector3.forward;
			}
			else
			{
				float t = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
				dir = new Vector3(px * t * aspect, py * t, 1f);
				local = dir * nearClipPlane;
			}
			return new Ray(transform.TransformPoint(local), transform.TransformDirection(dir));
		}
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true, autorotateToPortrait, autorotateToPortraitUpsideDown;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
		public static Material skybox;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>
		/// Only Texture and Material requests can succeed, and only a matching .png or .mat file's
		/// presence is checked, so the result is an empty named object; Unity loads any asset type
		/// with its content.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			if (cache.TryGetValue(key, out Object found) && found != null) return found;
			string name = Path.GetFileName(path);
			Object asset = null;
			if (type.IsAssignableFrom(typeof(Texture)) && Find(path + ".png")) asset = new Texture { name = name };
			else if (type.IsAssignableFrom(typeof(Material)) && Find(path + ".mat")) asset = new Material(name);
			if (asset != null) cache[key] = asset;
			return asset;
		}

		static bool Find(string file)
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Environment.CurrentDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "Assets", "Resources", file))) return true;
			return false;
		}

		public static void UnloadUnusedAssets() { }
	}
}
