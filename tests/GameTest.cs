using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

// Each test starts as a new start of the program: the scripts' static state as it was at load, an
// empty save, the example's resources and scenes; then it types the host's commands.
public abstract class GameTest
{
	static Dictionary<FieldInfo, object> initial;

	protected GameTest()
	{
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "roller-test-" + Guid.NewGuid() + ".prefs");
		UnityEngine.Random.source = new System.Random(7);
		NewStart();
	}

	// the scripts' statics as at load, the save read again from its file, the host set up anew
	static void NewStart()
	{
		RestoreStatics();
		PlayerPrefs.Reload();
		Host.Setup(false);
		Engine.echo = false;
	}

	static void RestoreStatics()
	{
		List<FieldInfo> fields = new List<FieldInfo>();
		foreach (Type t in typeof(HudManager).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) fields.Add(f);
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in fields) initial[f] = f.GetValue(null);
		}
		foreach (FieldInfo f in fields)
		{
			object value = initial[f];
			if (value is IList || value is IDictionary) value = Activator.CreateInstance(value.GetType());
			f.SetValue(null, value);
		}
		FlurryAndroid.session = null;
		AudioListener.pause = false;
	}

	protected void Start(string scene, bool android = false)
	{
		Engine.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Engine.LoadScene(scene);
	}

	protected void Do(params string[] lines)
	{
		foreach (string line in lines) Host.Execute(line);
	}

	protected static GameObject Named(string name) { return Host.Named(name); }
	protected static Vector3 Position(string name) { return Named(name).transform.position; }
	protected static string SpriteOf(string name) { return Named(name).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }
	protected static string TextOf(string name) { return Named(name).GetComponent<tk2dTextMesh>().text; }
	protected static bool Active(string name) { return Named(name).activeInHierarchy; }
	protected static bool Logged(string text) { return Engine.log.Exists(l => l.Contains(text)); }
	protected static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	// from the roller scene's start screen into a run with that character
	protected void StartRun(string character = "billy")
	{
		Start("roller");
		Do("wait 0.5", "click go", "wait 2.1", "click " + character, "wait 3.6");
	}

	// the program quits, and starts anew on the same save
	protected void Restart(string scene)
	{
		Engine.Quit();
		NewStart();
		Start(scene);
	}
}
