// The resources the scripts load, registered under their paths as Unity's Resources folders would
// hold them: audio prefabs with blank clips, the shadow, the zones' textures and the waves.
using System;
using System.Reflection;
using OG;
using OG.Audio;
using UnityEngine;
using static Example.Parts;

namespace Example
{
	/// <summary>
	/// Register is the only entry point; Host.Setup calls it before Scenes.Register, and the roller
	/// scene later loads the Prefabs/Shadow resource it adds.
	/// </summary>
	public static class Assets
	{
		/// <summary>
		/// Each name keys the path Textures/Zones/&lt;name&gt; as written and, lowercased, builds
		/// the texture names, so "Industrial" gives "wall_industrial1" under
		/// "Textures/Zones/Industrial".
		/// </summary>
		static readonly string[] zones = { "Street", "Park", "Industrial", "Rainbow" };
		// waves each level's list holds; one is used up at each wave until ResetStats
		static readonly int[] wavesPerLevel = { 10, 10, 14, 20, 18 };
		/// <summary>
		/// Z positions of the five lanes, two units apart; Item reduces a lane index modulo five,
		/// so lane 6 lands at 2.5.
		/// </summary>
		static readonly float[] lanes = { 0.5f, 2.5f, 4.5f, 6.5f, 8.5f };

		public static void Register()
		{
			// Each layer is added only when missing, so a repeated call adds no duplicate.
			foreach (string layer in new[] { "Scene FG", "Menu" })
				if (!LayerMask.layers.Contains(layer)) LayerMask.layers.Add(layer);
			Engine.Build(() =>
			{
				Engine.AddResource("Prefabs/Audio/_AudioEvents", AudioEventsPrefab());
				GameObject music = new GameObject("_MusicEvents");
				MusicEvents events = music.AddComponent<MusicEvents>();
				// Both music clips take two channels, like the UI sounds and loops, and the same
				// third argument of 120.
				events.FrontEnd = new AudioClip("FrontEnd", 2, 120);
				events.InGame = new AudioClip("InGame", 2, 120);
				Engine.AddResource("Prefabs/Audio/_MusicEvents", Engine.Prefab(music));
				GameObject source = new GameObject("3DAudioSource", typeof(AudioSource));
				Engine.AddResource("Prefabs/Audio/3DAudioSource", Engine.Prefab(source));
				GameObject shadow = new GameObject("Shadow");
				shadow.AddComponent<Shadow>().spr = Sprite(shadow, "shadow");
				Engine.AddResource("Prefabs/Shadow", Engine.Prefab(shadow));
				foreach (string zone in zones) ZoneTextures(zone);
				// All waves of a level share one path, so it holds a list: level 3 adds 14
				// prefabs, indexes 0 to 13, under Prefabs/Waves/3.
				for (int level = 1; level <= 5; level++)
					for (int i = 0; i < wavesPerLevel[level - 1]; i++)
						Engine.AddResource("Prefabs/Waves/" + level, Engine.Prefab(Wave(level, i)));
				// Bonus waves 0 to 2; the index also picks the lane of the wave's ramp.
				for (int i = 0; i < 3; i++) Engine.AddResource("Prefabs/Waves/Bonus", Engine.Prefab(BonusWave(i)));
				return 0;
			});
		}

		// UI sounds and loops are stereo, the in-game sounds mono (3D)
		static GameObject AudioEventsPrefab()
		{
			GameObject go = new GameObject("_AudioEvents");
			AudioEvents events = go.AddComponent<AudioEvents>();
			// Every enum value needs a public field of the same name on AudioEvents, since the
			// clip is set by reflection on that name.
			foreach (EAudioEvent e in Enum.GetValues(typeof(EAudioEvent)))
			{
				// Only bike, skateboard and cash-up loop; they get 2 as the third argument, every
				// other clip 0.5.
				bool loop = e == EAudioEvent.AE_Bike || e == EAudioEvent.AE_Skateboard || e == EAudioEvent.AE_CashUp;
				bool stereo = loop || events.IsUISound(e);
				typeof(AudioEvents).GetField(e.ToString()).SetValue(events, new AudioClip(e.ToString(), stereo ? 2 : 1, loop ? 2 : 0.5f));
			}
			return Engine.Prefab(go);
		}

		static void ZoneTextures(string zone)
		{
			string z = zone.ToLower();
			// Nine names per zone; for "Park" they run from "wall_park1" to "sign_park".
			string[] names = { "wall_" + z + "1", "wall_" + z + "2", "road_" + z, "curb_" + z, "curbr_" + z + "1", "curbr_" + z + "2", "roof_" + z, "bg_" + z, "sign_" + z };
			foreach (string n in names)
			{
				// Each name becomes a sprite name and also a named object under the zone's texture
				// path.
				Art(n);
				Engine.AddResource("Textures/Zones/" + zone, new UnityEngine.Object { name = n });
			}
		}

		static GameObject Item(string name, Transform wave, float x, float lane, string tag, string sprite, float scale = 1)
		{
			// The lane is truncated to int and wrapped, and the item sits at that lane's z in the
			// wave's local space, at y 0.
			GameObject item = Obj(name, wave, V(x, 0, lanes[(int)lane % lanes.Length]), tag);
			Sprite(item, sprite, scale);
			Box(item, 1);
			return item;
		}

		/// <summary>
		/// Every wave root is tagged LevelWave and carries an ObjectScroller; its items are
		/// children placed by Item.
		/// </summary>
		static GameObject NewWave(string name)
		{
			GameObject wave = new GameObject(name);
			wave.tag = "LevelWave";
			wave.AddComponent<ObjectScroller>();
			return wave;
		}

		// coins in a lane, an obstacle, a special, and by turns a bollard, ramp, squirrel or tyre
		public static GameObject Wave(int level, int index)
		{
			GameObject wave = NewWave("Wave " + level + "-" + index);
			Transform t = wave.transform;
			// b is a plus 1 to 3, wrapped, so the obstacle never shares the coin lane: level 2,
			// index 4 gives a = 1 and b = 3.
			int a = (index + level) % 5, b = (a + 1 + index % 3) % 5;
			for (int c = 0; c < 4; c++) Item("Coin", t, c * 1.5f, a, "Coin", "coin", 0.04f);
			Item("Coin", t, 6, a, "Coin", "coin", 0.06f);
			// Tracing level 2, index 4: four small coins and one larger at z 2.5, a cone (even
			// index) at z 6.5, the special at lane 3, no bollard or ramp, and a tyre at lane 6,
			// which wraps to z 2.5.
			Item("Static Obstacle", t, 3, b, "General Obstacle", index % 2 == 0 ? "cone" : "bin2");
			Item("Special", t, 8, a + 2, "Special", "special");
			// Every third wave has a bollard, waves 1, 5, 9 and so on a ramp, and a squirrel or a
			// tyre comes on indexes 2 and 4 modulo 5.
			if (index % 3 == 0) Item("Bollard", t, 7, b + 2, "Bollard", "bollard");
			if (index % 4 == 1) Item("Ramp", t, 1, a + 1, "Ramp", "ramp");
			if (index % 5 == 2) Item("Squirrel", t, 9, b + 1, "General Obstacle", "squirrel").AddComponent<Squirrel>();
			if (index % 5 == 4) Item("Tyre", t, 9, b + 3, "General Obstacle", "tyre").AddComponent<Tyre>();
			return wave;
		}

		static GameObject BonusWave(int index)
		{
			GameObject wave = NewWave("Bonus " + index);
			// Ten coins at x 0 to 9 step through lanes 0 to 4 twice; coins 0, 3, 6 and 9 use the
			// larger 0.06 scale.
			for (int c = 0; c < 10; c++) Item("Coin", wave.transform, c, c % 5, "Coin", "coin", c % 3 == 0 ? 0.06f : 0.04f);
			Item("Ramp", wave.transform, 11, index, "Ramp", "ramp");
			return wave;
		}
	}
}
