// The host's building blocks: objects, blank sprites, texts, colliders and buttons, as the Unity
// editor would make them. Art is a placeholder that carries only a name.
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Every helper returns what it made, so calls nest, as Scenes and Assets do.
	/// </summary>
	public static class Parts
	{
		public static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

		/// <summary>
		/// Names already present are skipped, so each name is held once however often it is passed.
		/// </summary>
		public static void Art(params string[] names)
		{
			foreach (string n in names)
				if (!tk2dSpriteCollectionData.placeholder.spriteNames.Contains(n)) tk2dSpriteCollectionData.placeholder.spriteNames.Add(n);
		}

		public static GameObject Obj(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
		{
			GameObject go = new GameObject(name);
			go.tag = tag;
			// The parent is set before localPosition so the position is relative to it; with no
			// parent it is the world position.
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = localPosition;
			return go;
		}

		public static tk2dSprite Sprite(GameObject go, string spriteName, float scale = 1)
		{
			// Registering the name first lets SetSprite find it in the placeholder collection.
			Art(spriteName);
			tk2dSprite sprite = go.AddComponent<tk2dSprite>();
			sprite.SetSprite(spriteName);
			// One uniform scale on all axes; coins use 0.04 or 0.06.
			sprite.scale = V(scale, scale, scale);
			return sprite;
		}

		public static tk2dSprite Sprite(string name, Transform parent, Vector3 localPosition, string spriteName)
		{
			return Sprite(Obj(name, parent, localPosition), spriteName);
		}

		public static tk2dTextMesh Text(string name, Transform parent, Vector3 localPosition)
		{
			return Obj(name, parent, localPosition).AddComponent<tk2dTextMesh>();
		}

		public static BoxCollider Box(GameObject go, float size)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = V(size, size, size);
			return box;
		}

		// a clickable sprite with its _up and _down states
		public static GameObject Clickable(string name, Transform parent, Vector3 localPosition)
		{
			GameObject go = Obj(name, parent, localPosition);
			// The _down name is only registered; the sprite starts on _up.
			Art(name + "_down");
			Sprite(go, name + "_up");
			// The collider is 40 units a side, against 1 for road items.
			Box(go, 40);
			return go;
		}

		public static SimpleButton Button(string name, Transform parent, Vector3 localPosition, GameObject receiver)
		{
			SimpleButton button = Clickable(name, parent, localPosition).AddComponent<SimpleButton>();
			// The receiver passed in becomes uiManagerObject; in the roller scene it is the HUD
			// object or the menu camera.
			button.uiManagerObject = receiver;
			return button;
		}
	}
}
