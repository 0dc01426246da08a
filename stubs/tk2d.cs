// Stand-in for 2D Toolkit (tk2d), a sprite renderer: sprites keep a name from their collection,
// a colour and a scale; text meshes keep their text. Nothing is drawn. Not 2D Toolkit itself.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	// the blank placeholder art: sprite names only, filled by the host
	public static readonly tk2dSpriteCollectionData placeholder = new tk2dSpriteCollectionData();
	public readonly List<string> spriteNames = new List<string>();
}

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection = tk2dSpriteCollectionData.placeholder;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public bool FlipX;

	public int GetSpriteIdByName(string spriteName) { return Collection.spriteNames.IndexOf(spriteName); }

	public void SetSprite(string spriteName)
	{
		int id = GetSpriteIdByName(spriteName);
		if (id < 0) { Debug.LogError("Sprite '" + spriteName + "' is not in the collection"); return; }
		spriteId = id;
	}

	public void SetSprite(int id) { spriteId = id; }

	public tk2dSpriteDefinition GetCurrentSpriteDef() { return new tk2dSpriteDefinition { name = Collection.spriteNames[spriteId] }; }
}

public class tk2dSlicedSprite : tk2dSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public void Commit() { }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool Paused;
}

public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera Instance;
	public int nativeResolutionWidth = 960;
	public int nativeResolutionHeight = 640;
	void Awake() { Instance = this; }
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float Value;
	public void SetScrollPercentWithoutEvent(float percent) { Value = percent; }
}
