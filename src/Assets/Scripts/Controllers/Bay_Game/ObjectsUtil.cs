/*
 * Keeps a pool of shadow objects under the scene object tagged Pool and named Shadows, and
 * classifies coins by sprite size. Start sets up once, loading the shadow prefab if needed and
 * filling the pool. NewShadow hands out the most recently pooled shadow, and RecycleShadow parks
 * one and puts it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectsUtil : MonoBehaviour {
	
	public const int COIN_SIZE_UNKNOWN = 0;
	public const int COIN_SIZE_NORMAL = 1;
	public const int COIN_SIZE_BIG = 2;
	
	private static bool s_started = false;
	
	private static GameObject rootShadowPool;
	
	private static List<GameObject> s_shadows = new List<GameObject> ();
	
	/// <summary>
	/// Classifies by exact sprite x scale: 0.04 is normal, 0.06 is big, and any other value is
	/// unknown.
	/// </summary>
	public static int getCoinSize (GameObject t)
	{
		tk2dSprite sprite = t.GetComponent<tk2dSprite> ();
		
		if (sprite.scale.x == 0.04f) {
			return COIN_SIZE_NORMAL;
		} else if (sprite.scale.x == 0.06f) {
			return COIN_SIZE_BIG;
		}
		
		return COIN_SIZE_UNKNOWN;
	}
	
	public static void Start ()
	{
		if (!s_started)
		{
			s_started = true;
			
			foreach (GameObject source in GameObject.FindGameObjectsWithTag("Pool")) 
		    {
		        if (source.name == "Shadows") {
					rootShadowPool = source;
				} 
		    }
			
			if (Shadow.shad == null) Shadow.shad = (GameObject)Resources.Load("Prefabs/Shadow");
			
			IncreaseShadows();
		}
	}
	
	public static void Reset ()
	{
	}
	
	/// <summary>
	/// Needs rootShadowPool, which Start finds first. Each shadow is laid flat and grown by 4 on
	/// every axis, so a prefab at scale 1 ends at 5.
	/// </summary>
	public static void IncreaseShadows () 
	{
		for (int i=0; i< 50; i++) {
			GameObject s = (GameObject)Instantiate(Shadow.shad);
			s.transform.position = new Vector3(100,100,100);
			s.transform.localScale	+= new Vector3(4,4,4);
			s.transform.rotation	= Quaternion.Euler(90,0,0);
			s.transform.parent		= rootShadowPool.transform;
			
			s_shadows.Add (s);
		}
	}
	
	public static GameObject NewShadow () 
	{ 	
		// An empty pool grows by another 50 instead of failing.
		if (s_shadows.Count == 0) 
		{
			IncreaseShadows ();
		}
		
		GameObject s = s_shadows[s_shadows.Count - 1];
		
		s_shadows.RemoveAt(s_shadows.Count - 1);
		
		return s; 
	}
	
	public static void RecycleShadow (GameObject s) 
	{ 
		s.transform.parent		= rootShadowPool.transform;
		s.transform.position	= new Vector3(100,100,100);
		
		s_shadows.Add (s);
	}
	
}
