// Stand-in for Unity's services that the scripts call: Time, Debug, Input, Screen, Application,
// Resources, PlayerPrefs, Camera, audio, particles, box colliders, Gizmos and layers. Written from
// the scripts' calls; drawing does nothing, since the renderer is not rebuilt. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = Engine.FrameTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message + ""); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static void DrawWireCube(Vector3 center, Vector3 size) { Engine.Print("[gizmo] wire cube centre " + center + " size " + size); }
	}

	public static class LayerMask
	{
		public static readonly List<string> layers = new List<string> { "Default" };
		public static int NameToLayer(string layerName) { return layers.IndexOf(layerName); }
	}

	public enum KeyCode { C, O, S, T }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 acceleration;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// set by the host: fingers held until released, a key down for one frame
		public static void SetTouches(params Vector2[] positions)
		{
			touches.Clear();
			foreach (Vector2 p in positions) touches.Add(new Touch { position = p });
		}
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		internal static void EndFrame() { keysDown.Clear(); }
		internal static void Clear() { touches.Clear(); keysDown.Clear(); acceleration = Vector3.zero; }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform { get { return Engine.platform; } }
		// the scene is built at the end of the frame, as in Unity
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			List<Object> found = Engine.Resource(path);
			return found.Count > 0 ? found[0] : null;
		}
		public static Object[] LoadAll(string path) { return Engine.Resource(path).ToArray(); }
		public static void UnloadUnusedAssets() { }
	}

	// kept in memory; Save writes them to the file the host names, read back at the first use
	public static class PlayerPrefs
	{
		public static string file;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (file != null && File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return values;
		}

		// forgets what is in memory: the next use reads the file again, as a new start of the player
		public static void Reload() { values = null; }

		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			return Values().TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetFloat(string key, float value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static int GetInt(string key, int defaultValue) { return (int)GetFloat(key, defaultValue); }
		public static void SetInt(string key, int value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); }

		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values()) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}

		// a plain orthographic mapping: the camera's right and up axes onto the screen, centred
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float pixelsPerUnit = Screen.height / (2 * orthographicSize);
			return new Vector3(Screen.width / 2f + local.x * pixelsPerUnit, Screen.height / 2f + local.y * pixelsPerUnit, local.z);
		}
	}

	public class AudioClip : Object
	{
		public int channels;
		public float length;
		public AudioClip(string name, int channels, float length) { this.name = name; this.channels = channels; this.length = length; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	// plays for its clip's length unless looping; each start is printed unless the listener is paused (muted)
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, spread;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		float endsAt = -1;

		public bool isPlaying { get { return endsAt >= 0 && (loop || Time.time < endsAt); } }

		public void Play()
		{
			if (clip == null) return;
			endsAt = Time.time + clip.length;
			if (!AudioListener.pause) Engine.Print("[sound] " + clip.name + (loop ? " (looping)" : ""));
		}

		public void Stop() { endsAt = -1; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startSpeed = 5, startSize = 1, startLifetime = 1, emissionRate = 10;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// the box in the world, scaled and turned with its object
		public override Bounds bounds
		{
			get
			{
				Vector3 half = Vector3.Scale(transform.lossyScale, size) / 2;
				Quaternion r = transform.rotation;
				Vector3 ax = r * new Vector3(half.x, 0, 0), ay = r * new Vector3(0, half.y, 0), az = r * new Vector3(0, 0, half.z);
				Vector3 extents = new Vector3(
					Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
					Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(transform.TransformPoint(center), extents * 2);
			}
		}
	}
}
