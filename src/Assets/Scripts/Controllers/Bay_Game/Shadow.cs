/*
 * Keeps each shadow at height 0.05, raised to 0.55 where Player.isInCurbZ holds. addShadowToObject
 * takes a shadow from the ObjectsUtil pool, places it under the object and parents it there.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	
	public	tk2dSprite	spr;
	
	public static GameObject shad = null;
	
	void Update () 
	{
		float shadowZPos = 0.05f;
		
		// go in front of the street a bit
		if (Player.isInCurbZ(transform))
		{
			shadowZPos += 0.5f;
		}
		
		transform.position = new Vector3 (transform.position.x, shadowZPos, transform.position.z);
	}
	
	public static GameObject addShadowToObject (GameObject obj)
	{
		return addShadowToObject (obj, 4);
	}
	
	public static GameObject addShadowToObject (GameObject obj, float scale)
	{
		GameObject s = ObjectsUtil.NewShadow ();
		
		s.transform.position = new Vector3 (obj.transform.position.x, 0.05f, obj.transform.position.z);
		
		s.transform.parent = obj.transform;
		
		return s;
	}
}
