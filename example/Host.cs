// The host's part: sets the engine up with the resources and scenes, and carries out the typed
// commands of a session (wait, click, send, touch, release, key, tilt, slide, show, count).
using System;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Setup builds a fresh engine; Execute then runs one command line at a time against it and
	/// answers through Engine.Print.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// Engine.Reset comes first so nothing from an earlier setup survives; Assets registers
		/// before Scenes so the shadow prefab exists when the roller scene loads it.
		/// </summary>
		public static void Setup(bool android)
		{
			Engine.Reset();
			Engine.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
			Parts.Art("coin", "cone", "cone2", "bin1", "bin2", "lampost", "ball", "bush2", "bush", "poopbin", "sign",
				"wall_blank", "side_house", "blank", "Billy", "Bo", "Dinga", "Lulu",
				"spanner", "paintbrush", "seeds", "hammer", "teacup", "bolt", "paintpot", "wateringcan", "nails", "teapot",
				"wrench", "easel", "trowel", "saw", "cake", "gear", "canvas", "flowerpot", "plank", "scone",
				"toolbox", "palette", "wheelbarrow", "ladder", "picnicbasket");
			Assets.Register();
			Scenes.Register();
		}

		/// <summary>
		/// Invariant culture keeps "0.5" a half under any locale; bad input throws FormatException,
		/// which Execute reports.
		/// </summary>
		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>
		/// Expects "x,y"; a word without a comma throws IndexOutOfRangeException, also reported,
		/// and a third part is ignored here.
		/// </summary>
		static Vector2 Point(string s)
		{
			string[] xy = s.Split(',');
			return new Vector2(Number(xy[0]), Number(xy[1]));
		}

		// the active object of that name, else any
		public static GameObject Named(string name)
		{
			// GameObject.Find sees only active objects, so the Engine.objects list is searched
			// when it returns null; no match at all throws ArgumentException.
			GameObject found = GameObject.Find(name);
			if (found == null) found = Engine.objects.Find(go => go.name == name);
			if (found == null) throw new ArgumentException("no object named '" + name + "'");
			return found;
		}

		// names may hold spaces: the longest run of words that names an object
		static GameObject Target(string[] words, out int next)
		{
			// Tries the longest name first: for "slide Music Volume 0.5" it tests "Music Volume
			// 0.5", then "Music Volume", which matches and leaves next at 3, the index of "0.5".
			for (next = words.Length; next > 1; next--)
			{
				string name = string.Join(" ", words, 1, next - 1);
				// The check runs over Engine.objects, but Named still prefers an active object of
				// that name.
				if (Engine.objects.Exists(go => go.name == name)) return Named(name);
			}
			throw new ArgumentException("no object named '" + string.Join(" ", words, 1, words.Length - 1) + "'");
		}

		public static void Execute(string line)
		{
			// words; a quoted one may hold spaces
			MatchCollection matches = Regex.Matches(line, "\"[^\"]*\"|\\S+");
			string[] w = new string[matches.Count];
			for (int i = 0; i < w.Length; i++) w[i] = matches[i].Value.Trim('"');
			// Blank lines and lines starting with # do nothing.
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			int next;
			try
			{
				switch (w[0])
				{
					case "wait": Engine.Run(Number(w[1])); break;
					case "click":
						// Only active objects can be clicked; the three messages follow the order
						// of a real press, and an object with no handler for one is no error.
						GameObject clicked = GameObject.Find(string.Join(" ", w, 1, w.Length - 1));
						if (clicked == null) throw new ArgumentException("nothing active to click named '" + string.Join(" ", w, 1, w.Length - 1) + "'");
						foreach (string message in new[] { "OnMouseDown", "OnMouseUpAsButton", "OnMouseUp" })
							clicked.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
						break;
					case "send": Send(Target(w, out next), w, next); break;
					case "touch":
						// Each word after touch is one finger's x,y; a bare touch passes an empty
						// array.
						Vector2[] fingers = new Vector2[w.Length - 1];
						for (int i = 1; i < w.Length; i++) fingers[i - 1] = Point(w[i]);
						Input.SetTouches(fingers);
						break;
					case "release": Input.SetTouches(); break;
					// The key name is parsed ignoring case, so "key space" matches KeyCode.Space.
					case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
					case "tilt": Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3])); break;
					case "slide":
						GameObject bar = Target(w, out next);
						// The value is the word right after the scrollbar's name, such as 0.5.
						bar.GetComponent<tk2dUIScrollbar>().Value = Number(w[next]);
						break;
					case "show": Engine.Print(Describe(Target(w, out next))); break;
					case "count":
						// The whole rest of the line is the tag, so a tag with spaces such as
						// General Obstacle needs no quotes.
						string tag = string.Join(" ", w, 1, w.Length - 1);
						Engine.Print(tag + ": " + GameObject.FindGameObjectsWithTag(tag).Length);
						break;
					default: Engine.Print("unknown command: " + w[0]); break;
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Engine.Print("? " + e.Message);
			}
		}

		// calls the method on each of the object's scripts that has it, the words turned into its parameters
		static void Send(GameObject go, string[] w, int at)
		{
			// Set by every method invoked, including ones whose body threw, so the closing message
			// means no method matched both name and argument count.
			bool found = false;
			foreach (MonoBehaviour script in go.GetComponentsInChildren<MonoBehaviour>())
			{
				// GetComponentsInChildren also returns the children's scripts; only the object's
				// own are kept.
				if (script.gameObject != go) continue;
				// Walking up to MonoBehaviour with DeclaredOnly finds private methods declared on
				// base classes too, which GetMethods on the script's own type would not return.
				for (Type t = script.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Every method matching both name and argument count is invoked, so
						// same-arity overloads all run.
						if (m.Name != w[at] || m.GetParameters().Length != w.Length - at - 1) continue;
						ParameterInfo[] ps = m.GetParameters();
						object[] args = new object[ps.Length];
						// A word that fails to convert throws here, outside the try below, and
						// ends the command.
						for (int i = 0; i < ps.Length; i++) args[i] = Convert(w[at + 1 + i], ps[i].ParameterType);
						try { m.Invoke(script, args); }
						catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
						found = true;
					}
				}
			}
			if (!found) Engine.Print("? no script on " + go.name + " has " + w[at] + " with " + (w.Length - at - 1) + " arguments");
		}

		static object Convert(string word, Type to)
		{
			if (to == typeof(string)) return word;
			if (to == typeof(bool)) return bool.Parse(word);
			if (to.IsEnum) return Enum.Parse(to, word, true);
			// A Vector3 word is "x,y,z", such as "1,2.5,0".
			if (to == typeof(Vector3)) { Vector2 xy = Point(word); return new Vector3(xy.x, xy.y, Number(word.Split(',')[2])); }
			if (to == typeof(GameObject)) return Named(word);
			// The component is looked up on the named object; GetComponent gives null when it has
			// none.
			if (typeof(Component).IsAssignableFrom(to)) return Named(word).GetComponent(to);
			// Anything else, such as int or float, goes through ChangeType with invariant culture.
			return System.Convert.ChangeType(word, to, CultureInfo.InvariantCulture);
		}

		public static string Describe(GameObject go)
		{
			Vector3 p = go.transform.position;
			// Name, whether active in the hierarchy, world position and local scale, then sprite
			// and text parts only when present.
			string line = go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + p + " scale " + go.transform.localScale;
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			if (sprite != null)
				line += " sprite " + sprite.GetCurrentSpriteDef().name + " size " + sprite.scale.x.ToString("0.###", CultureInfo.InvariantCulture)
					+ " alpha " + sprite.color.a.ToString("0.##", CultureInfo.InvariantCulture);
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			// Line breaks are escaped so each description stays one output line.
			if (text != null) line += " text \"" + text.text.Replace("\n", "\\n") + "\"";
			return line;
		}
	}
}
