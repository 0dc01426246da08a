/*
 * Scrolls one pooled road section to the left each frame. When it passes a threshold, the section
 * is re-skinned with sprites from the current zone and jumped forward behind the other pooled
 * sections. Start reads the pool size and spacing from EnvironmentManager, sorts each zone's
 * texture names into a SliceDefinition, finds the child sprites, and skins the first pass as
 * Street. MakeSlice picks random names for each category, except that Park walls step through a
 * numbered sequence held in the shared EnvironmentManager.parkIterator. All sections therefore
 * advance that one sequence between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadSectionScroller : MonoBehaviour {
	private int poolSlices;
	private int setBack;
	public int sliceID = 0;
	private Object[] streetTextures;
	private Object[] parkTextures;
	private SliceDefinition street, park, industrial, rainbow;

	public tk2dSprite wallSurface;
	public tk2dSprite wallSurface2;
	public tk2dSprite wallSide;
	public tk2dSprite wallSide2;
	public tk2dSprite roadSurface;
	public tk2dSprite curbSurface;
	public tk2dSprite curbSurface2;
	public tk2dSprite curbSideSurface;
	public tk2dSprite curbRSurface;
	public tk2dSprite curbR2Surface;
	public tk2dSprite bgSurface;
	public tk2dSprite bgRSurface;
	public tk2dSprite roofSurface;
	public tk2dSprite roofSurface2;
	/// <summary>
	/// Sprite names for one zone, sorted by filename prefix in DivideTextures. The name field is
	/// both the Resources subfolder and the key that MakeSlice tests.
	/// </summary>
	public struct SliceDefinition {
		public List<string> walls;
		public List<string> roads;
		public List<string> curbs;
		public List<string> curbRs;
		public List<string> roofs;
		public List<string> backgrounds;
		public List<string> others;
		public string name;
	}
	Color randomColour () {
		return new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
	}

	void ParkWalls(int section) {
		if (section >= 4) { return; }
		wallSurface.SetSprite("park" + section);
		ParkWalls(section + 1);
	}
	/// <summary>
	/// A category with no names leaves its sprites as they were on the previous pass. Random.Range
	/// with int bounds excludes the upper bound, so every index it returns is valid.
	/// </summary>
	void MakeSlice (SliceDefinition slice) {
		if (slice.roads.Count > 0) {
			string road = slice.roads[Random.Range(0, slice.roads.Count)];
			roadSurface.SetSprite(road);
		}
		if (slice.walls.Count > 0) {
			string wall = slice.walls[Random.Range(0, slice.walls.Count)];
			string wall2 = slice.walls[Random.Range(0, slice.walls.Count)];

			// parks get special treatment
			if (slice.name == "Park") {
				wall = "park" + EnvironmentManager.parkIterator.ToString();
				wall2 = "park" + (EnvironmentManager.parkIterator + 1).ToString();
				if (EnvironmentManager.parkIterator + 1 == 6) {
					wall2 = "wall_blank";
					EnvironmentManager.parkIterator = 1;
				} else {
					EnvironmentManager.parkIterator += 2;
				}
			}

			wallSurface.SetSprite(wall);
			wallSurface2.SetSprite(wall2);
		}
		if (slice.curbs.Count > 0) {
			string curb = slice.curbs[Random.Range(0, slice.curbs.Count)];
			curbSurface.SetSprite(curb);
			curbSurface2.SetSprite(curb);
			curbSideSurface.SetSprite(curb);
		}
		if (slice.curbRs.Count > 0) {
			string currb = slice.curbRs[Random.Range(0, slice.curbRs.Count)];
			string curb = slice.curbRs[Random.Range(0, slice.curbRs.Count)];
			if (EnvironmentManager.zone == "street" || EnvironmentManager.zone == "industrial") {
				curbRSurface.SetSprite(currb);
				curbR2Surface.SetSprite(currb);
			}
			else {
				curbRSurface.SetSprite(curb);
				curbR2Surface.SetSprite(curb);
			}
		}
		if (slice.roofs.Count > 0) {
			string roof = slice.roofs[Random.Range(0, slice.roofs.Count)];
			roofSurface.SetSprite(roof);
			roofSurface2.SetSprite(roof);
		}
		if (slice.backgrounds.Count > 0) {
			string background = slice.backgrounds[Random.Range(0, slice.backgrounds.Count)];
			bgSurface.SetSprite(background);
			bgRSurface.SetSprite(background);
		}

		// This runs after the curb step, so for Park and Rainbow curbSideSurface ends blank even
		// when a curb name was chosen above.
		if (slice.name == "Park" || slice.name == "Rainbow") {
			wallSide.SetSprite("wall_blank");
			wallSide2.SetSprite("wall_blank");
			curbSideSurface.SetSprite("blank");
		}
		else if (slice.name == "Industrial" || slice.name == "Street") {
			wallSide.SetSprite("side_house");
			wallSide2.SetSprite("side_house");
		}
	}

	/// <summary>
	/// SliceDefinition is a struct passed by value, so the lists are filled on a copy and the
	/// caller must store the returned value, as PrepareScene does. Names starting "curbr_" don't
	/// match "curb_" because the fifth character differs. Names matching no prefix go to others.
	/// </summary>
	SliceDefinition DivideTextures (SliceDefinition slice) {
		slice.walls = new List<string>();
		slice.roads = new List<string>();
		slice.curbs = new List<string>();
		slice.curbRs = new List<string>();
		slice.roofs = new List<string>();
		slice.backgrounds = new List<string>();
		slice.others = new List<string>();

		Object[] textures = Resources.LoadAll("Textures/Zones/" + slice.name);
		foreach (Object t in textures) {
			if (t.name.StartsWith("wall_")) {
				slice.walls.Add(t.name);
			}
			else if (t.name.StartsWith("road_")) {
				slice.roads.Add(t.name);
			}
			else if (t.name.StartsWith("curb_")) {
				slice.curbs.Add(t.name);
			}
			else if (t.name.StartsWith("curbr_")) {
				slice.curbRs.Add(t.name);
			}
			else if (t.name.StartsWith("roof_")) {
				slice.roofs.Add(t.name);
			}
			else if (t.name.StartsWith("bg_")) {
				slice.backgrounds.Add(t.name);
			}
			else {
				slice.others.Add(t.name);
			}
		}
		return slice;
	}

	/// <summary>
	/// Names must be set before DivideTextures, which loads from the folder named by slice.name.
	/// The FindChild lookups replace any sprites assigned in the inspector, so the child hierarchy
	/// must use these exact names.
	/// </summary>
	void PrepareScene () {
		// PrepareSlices
		street.name = "Street";
		park.name = "Park";
		industrial.name = "Industrial";
		rainbow.name = "Rainbow";
		
		// Prepare each batch of textures
		street = DivideTextures(street);
		park = DivideTextures(park);
		industrial = DivideTextures(industrial);
		rainbow = DivideTextures(rainbow);

		// Find out what's here
		wallSurface = gameObject.transform.FindChild("WallBounder").FindChild("Wall Surface").GetComponent<tk2dSprite>();
		wallSurface2 = gameObject.transform.FindChild("WallBounder2").FindChild("Wall Surface 2").GetComponent<tk2dSprite>();
		wallSide = gameObject.transform.FindChild("WallBounder").FindChild("Building Side").GetComponent<tk2dSprite>();
		wallSide2 = gameObject.transform.FindChild("WallBounder2").FindChild("Building Side").GetComponent<tk2dSprite>();
		roadSurface = gameObject.transform.FindChild("Road").GetComponent<tk2dSprite>();
		curbSurface = gameObject.transform.FindChild("Curb").GetComponent<tk2dSprite>();
		curbSurface2 = gameObject.transform.FindChild("Curb2").GetComponent<tk2dSprite>();
		curbSideSurface = gameObject.transform.FindChild("CurbSide").GetComponent<tk2dSprite>();
		curbRSurface = gameObject.transform.FindChild("CurbR").GetComponent<tk2dSprite>();
		curbR2Surface = gameObject.transform.FindChild("CurbR2").GetComponent<tk2dSprite>();
		bgSurface = gameObject.transform.FindChild("BG").GetComponent<tk2dSprite>();
		bgRSurface = gameObject.transform.FindChild("BGR").GetComponent<tk2dSprite>();
		roofSurface = gameObject.transform.FindChild("RoofBounder").FindChild("RoofPlane").GetComponent<tk2dSprite>();
		roofSurface2 = gameObject.transform.FindChild("RoofBounder2").FindChild("RoofPlane").GetComponent<tk2dSprite>();
	}
	/// <summary>
	/// PrepareScene must run first so that the street lists exist before MakeSlice reads them.
	/// </summary>
	void Start() {
		poolSlices = EnvironmentManager.poolSlices;
		setBack = EnvironmentManager.setBack;
		PrepareScene();
		MakeSlice(street);
	}
	void Update() {
		float gameSpeed = HudManager.gameSpeed;
		gameObject.transform.Translate(new Vector3(-gameSpeed * Time.deltaTime, 0, 0));
		// Once x falls below 7, the section is re-skinned for EnvironmentManager.zone, with
		// unknown zones falling back to street. It is then moved forward by setBack times
		// poolSlices. With 5 slices and a setBack of 10, an x of 6.8 becomes 56.8.
		if (gameObject.transform.position.x < 7) {
			
			switch(EnvironmentManager.zone) {
				case "street": MakeSlice(street); break;
				case "park": MakeSlice(park); break;
				case "industrial": MakeSlice(industrial); break;
				case "rainbow": MakeSlice(rainbow); break;
				default: MakeSlice(street); break;
			}
			gameObject.transform.position = new Vector3(gameObject.transform.position.x + (setBack * poolSlices), gameObject.transform.position.y, gameObject.transform.position.z);
		}
	}
}
