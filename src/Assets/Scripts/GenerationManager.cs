/*
 * Spawns the scrolling content of an endless runner: a timed Generator call every half second
 * places roadside scenery and rainbow-zone extras, and, when there is room, one level wave prefab
 * chosen by difficulty. Update checks that room each frame from the position and width of the live
 * LevelWave object, which ObjectScroller keeps current, and stores the result in canGeneratePrefab
 * for Generator to read. LoadWaves fills per-level pools from Resources; levels one to five draw
 * without replacement, while level six draws from every wave and never shrinks. Each spawned
 * wave's children are spread out to match game speed, lifted, shadowed and made to bob.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GenerationManager : MonoBehaviour {
	/// <summary>
	/// Number of lanes the z range from horizontalMin to horizontalMax is cut into; Start turns 0
	/// into 1 so the width division cannot divide by zero.
	/// </summary>
	public int slices = 5;

	/// <summary>
	/// Start overwrites this with 0.5, so the inspector value has no effect on the Generator
	/// interval.
	/// </summary>
	public float delay;
	public static bool generationToggle;
	public static bool generateSpecials;
	
	/// <summary>
	/// One lane edge: boundary is its z coordinate and occupied is set and cleared by ResetAisle.
	/// </summary>
	struct Aisle {
		public float boundary;
	    public bool occupied;
	}

    /// <summary>
    /// Holds slices + 1 entries, one per lane edge including both outer edges.
    /// </summary>
    Aisle[] aisles;
    float sliceWidth;
    
    public GameObject specialObjParent;
    public GameObject roadsideObjParent;
    
    public GameObject obstacle;
    public GameObject parkObject;
    public GameObject rainbowObject;
    
    public GameObject rainbowParticles;
    
    /// <summary>
    /// The wave prefab last picked by Generator; it persists between calls, so a tick that does not
    /// pick a new wave reuses the previous one.
    /// </summary>
    GameObject specialObj;

    public GameObject shadow;
    public GameObject tyre;
    public GameObject squirrel;
    public GameObject coinBig;
    public GameObject coin;
    public GameObject fence;
    public GameObject manhole;

    /// <summary>
    /// Set from outside; when true, the next Generator pick comes from the bonus pool and the flag
    /// is cleared.
    /// </summary>
    public static bool nextWaveIsBonus;
    /// <summary>
    /// Recomputed by Update each frame and read by Generator and GenerateIndependentObjects; true
    /// only when no wave is on screen or the single live wave has scrolled far enough left.
    /// </summary>
    bool canGeneratePrefab;

    /// <summary>
    /// Road extent in world z, which these scripts treat as the sideways axis; objects scroll along
    /// x.
    /// </summary>
    public static float horizontalMin = -12;
    public static float horizontalMax = 6;
    public static float verticalMin = 50;
    public static float verticalMax = 60;
    
    public static float curbHeight = 1;
    /// <summary>
    /// World z of the left and right curbs; squirrels run toward one of them.
    /// </summary>
    public static float curbL = -14.5f;
    public static float curbR = 8.5f;

    private const float s_contentStartZ = 0;
    private const float s_contentEndZ = 20.5f;

    /// <summary>
    /// Per-difficulty pools of wave prefabs filled by LoadWaves; picks remove entries from the
    /// pools for levels one to five and from the bonus pool outside the rainbow zone.
    /// </summary>
    List<Object> m_LevelOneWaves;
    List<Object> m_LevelTwoWaves;
    List<Object> m_LevelThreeWaves;
    List<Object> m_LevelFourWaves;
    List<Object> m_LevelFiveWaves;
    /// <summary>
    /// Collects the prefabs from every folder, bonus included, and is never removed from.
    /// </summary>
    List<Object> m_LevelSixWaves;
    List<Object> m_BonusWaves;

    /// <summary>
    /// Set in Start, so it is null until this component has started.
    /// </summary>
    public static GenerationManager s_instance;

    // Use this for initialization
    void Start () {

        s_instance = this;
        m_LevelOneWaves = new List<Object>();
        m_LevelTwoWaves = new List<Object>();
        m_LevelThreeWaves = new List<Object>();
        m_LevelFourWaves = new List<Object>();
        m_LevelFiveWaves = new List<Object>();
        m_LevelSixWaves = new List<Object>();
        m_BonusWaves = new List<Object>();

        if(slices == 0) {
            slices = 1;
        }
        // With the default 5 slices this gives 6 edges.
        aisles = new Aisle[slices + 1];

        delay = 0.5f;
        // Generator first runs after 0.5 s and then every 0.5 s.
        InvokeRepeating ("Generator", delay, delay);
        
        // With the defaults, |6 - (-12)| / 5 = 3.6, so the edges fall at z = -12, -8.4, -4.8,
        // -1.2, 2.4 and 6.
        sliceWidth = Mathf.Abs((horizontalMax-horizontalMin)/slices);
        
        for (int i = 0; i < slices + 1; i++) {
            aisles[i].boundary = horizontalMin + i*sliceWidth;
        }
        
        generateSpecials = false;
        
        // The pools must be filled before the first Generator call; LoadWaves runs here, before
        // that first call 0.5 s later.
        LoadWaves();
        ObjectsUtil.Start();
    }

    /// <summary>
    /// Picks a sprite name for generic roadside scenery at even odds.
    /// </summary>
    string SelectRoadsideObject()
    {
        // The integer overload of Random.Range excludes the upper bound, so i is 0 or 1.
        int i = Random.Range(0, 2);

        switch(i)
        {

            case 0:
                return "lampost";
            case 1:
                return "bin1";
        }

        return "bin1";
    }

    void EnableRainbowParticles()
    {
        rainbowParticles.SetActive(true);
    }
    void DisableRainbowParticles()
    {
        rainbowParticles.SetActive(false);
    }
    
    /// <summary>
    /// Runs on every Generator tick, before its pause and game-over checks, and places scenery that
    /// does not depend on wave spacing, plus the rainbow zone's bonus waves, which do depend on
    /// canGeneratePrefab.
    /// </summary>
    void GenerateIndependentObjects()
    {
        // Roadside/Scene objects        
        if(generationToggle)
        {
            if (EnvironmentManager.zone != "rainbow" && EnvironmentManager.zone != "park")         
            {
                // Particles are switched off outside both the rainbow and park zones; Update also
                // switches them off whenever the zone is not rainbow.
                rainbowParticles.SetActive(false);
                
                // About a 30% chance per tick, so about one roadside object every 1.7 s.
                if(Random.Range(0f, 1f) > 0.7f)
                {
                    // Spawned at x = 55, far ahead, and at z = 6 + 3 = 9, just past the right curb
                    // at 8.5.
                    GameObject roadSideObj = (GameObject)Instantiate(obstacle, new Vector3(55, 1.8f, horizontalMax + 3), Quaternion.identity);
                    roadSideObj.layer = LayerMask.NameToLayer("Scene FG");
                    
                    roadSideObj.GetComponent<tk2dSprite>().SetSprite(SelectRoadsideObject());
                    roadSideObj.transform.parent = roadsideObjParent.transform;
                    // Turns the sprite toward the camera at spawn; the scroller does not re-aim it
                    // later.
                    roadSideObj.transform.LookAt(Camera.main.transform);
                    
                    ObjectScroller objScroller = roadSideObj.AddComponent<ObjectScroller>();
                    objScroller.speed = HudManager.gameSpeed;
					
					// The collider is set to a unit box regardless of the sprite's size.
					BoxCollider rsObj_bc = (BoxCollider)roadSideObj.transform.collider;
					rsObj_bc.size = new Vector3(1, 1, 1);
                }
            }
            
            if(EnvironmentManager.zone == "park" && Random.Range(0f, 1f) > 0.5f)
            {
                // Park props sit at z between 6.5 and 7, at the right edge of the road and inside
                // the curb.
                GameObject roadSideObj = (GameObject)Instantiate(parkObject, new Vector3(55, 3, Random.Range((float)(horizontalMax + 0.5f), (float)(horizontalMax + 1))), Quaternion.identity);
                
                // Gives values 0 to 4, so each of the five named sprites has a one-in-five chance.
                int i = Random.Range(0, 5);
                switch(i)
                {
                    case 0:
                        roadSideObj.GetComponent<tk2dSprite>().SetSprite("ball");
                        break;
                    case 1:
                        roadSideObj.GetComponent<tk2dSprite>().SetSprite("bush2");
                        break;
                    case 2:
                        roadSideObj.GetComponent<tk2dSprite>().SetSprite("bush");
                        break;
                    case 3:
                        roadSideObj.GetComponent<tk2dSprite>().SetSprite("poopbin");
                        break;
                    case 4:
                        roadSideObj.GetComponent<tk2dSprite>().SetSprite("sign");
                        break;
                        
					default:
						roadSideObj.GetComponent<tk2dSprite>().SetSprite("ball");
						break;
                }
                
                roadSideObj.transform.parent = roadsideObjParent.transform;
                roadSideObj.transform.LookAt(Camera.main.transform);
                
                ObjectScroller objScroller = roadSideObj.AddComponent<ObjectScroller>();
                objScroller.speed = HudManager.gameSpeed;
            }
        }
        
        // Rainbow objects
        if(EnvironmentManager.zone == "rainbow")
        {
            // Re-requested on every tick spent in the rainbow zone; the particles turn on one
            // second later.
            Invoke ("EnableRainbowParticles", 1);
            
            // Each tick gives the particles a new random start colour and a start speed from 100
            // to 199.
            rainbowParticles.particleSystem.startColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
			rainbowParticles.particleSystem.startSpeed = Random.Range(100, 200);
            
            // Keeps the special level waves from being generated too close together
            // in the selected environment. canGeneratePrefab is the only mechanism to
            // prevent generation overlap for objects initiated in the 'Generator()' function.
            if( canGeneratePrefab ) {
                // Special objects
                GameObject rainbowSpecialObj = (GameObject)Instantiate(
                    m_BonusWaves[Random.Range(0, m_BonusWaves.Count)], 
                    new Vector3(30, 1.3f, (horizontalMax + horizontalMin)/2 - 3),
                    Quaternion.identity
                );
                rainbowSpecialObj.transform.parent = specialObjParent.transform;
                
                // GetComponentsInChildren also returns the root transform, so the root is
                // repositioned by the loop too.
                Transform[] rainbowSpecialObjChildren = rainbowSpecialObj.GetComponentsInChildren<Transform>();
                foreach( Transform item in rainbowSpecialObjChildren ) {
            		float locY = 0.75f;
                    // The prefab's x spacing grows with speed: at twice the start speed the factor
                    // is 6.6, so a child at local x = 5 moves to 33, which keeps the gaps in time
                    // about the same.
                    float scaleFactor = 3.3f*(HudManager.gameSpeed / HudManager.gameSpeedStart);
            
                    if( item.gameObject.tag == "Coin" ) {
                        item.gameObject.GetComponent<BoxCollider>().size *= 2;
                        // Coins are raised 0.75 above their current world height, plus 0.5 more
                        // for big coins.
                        locY = item.position.y + 0.75f;
            
                        if( ObjectsUtil.getCoinSize(item.gameObject) == ObjectsUtil.COIN_SIZE_BIG ) {
                            locY += 0.5f;
                        }
            
                        // Bobbables
                        ObjectBobbler itemBobText = item.gameObject.AddComponent<ObjectBobbler>();
                        // The bob phase comes from the unscaled local x, so coins in a row bob out
                        // of step; x = 10 starts 0.5 s into the 1.5 s cycle.
                        itemBobText.timer = .05f*item.localPosition.x;
            
                        // Shadow setup
                        GameObject itemShadow = Shadow.addShadowToObject(item.gameObject);
                        // Shadows of coins over the curb are raised one unit.
                        if( Player.isInCurbZ2(item.gameObject.transform) ) {
                            itemShadow.transform.Translate(new Vector3(0, 1, 0));
                        }
                    } else if( item.gameObject.tag == "Ramp" ) {
                        item.gameObject.transform.rotation = Quaternion.Euler( new Vector3(0f, 60f, 0f) );
                        item.gameObject.GetComponent<tk2dSprite>().scale = new Vector3(3f, 3f, 3f);
            
                        locY = .25f;
                    }
                    // X is stretched by speed, y is replaced outright, and z is spread by a fixed
                    // 2.05.
                    item.localPosition = new Vector3(item.localPosition.x*scaleFactor, locY, item.localPosition.z*2.05f);
                }
            }
            
            // Sky Backgrounds    
            if(Random.Range(0f, 1f) > 0.7f) {
                GameObject rainbowBgObj = (GameObject)Instantiate(rainbowObject, new Vector3(55, 3, Random.Range((float)(horizontalMin-8), (float)(horizontalMax+12))), Quaternion.identity);
            
                // Chooses by sprite index 0 to 3 instead of by name.
                rainbowBgObj.GetComponent<tk2dSprite>().SetSprite(Random.Range(0, 4));
                float size = Random.Range(0.05f, 0.1f);
                rainbowBgObj.GetComponent<tk2dSprite>().scale = new Vector3(size, size, size);
            
                rainbowBgObj.transform.parent = roadsideObjParent.transform;
                rainbowBgObj.transform.LookAt(Camera.main.transform);
            
                ObjectScroller objectScroller = rainbowBgObj.AddComponent<ObjectScroller>();
                objectScroller.speed = HudManager.gameSpeed;
            }
        }

    }

    /// <summary>
    /// Loads and sorts all of the wave resource objects
    /// </summary>
    public void LoadWaves()
    {
        // Clears memory bank
        m_LevelOneWaves.Clear();
        m_LevelTwoWaves.Clear();
        m_LevelThreeWaves.Clear();
        m_LevelFourWaves.Clear();
        m_LevelFiveWaves.Clear();
        m_LevelSixWaves.Clear();
        m_BonusWaves.Clear();

        // Loads all resource objects
        Object[] levelOneWaves = Resources.LoadAll("Prefabs/Waves/1");
        Object[] levelTwoWaves = Resources.LoadAll("Prefabs/Waves/2");
        Object[] levelThreeWaves = Resources.LoadAll("Prefabs/Waves/3");
        Object[] levelFourWaves = Resources.LoadAll("Prefabs/Waves/4");
        Object[] levelFiveWaves = Resources.LoadAll("Prefabs/Waves/5");
        Object[] bonusWaves = Resources.LoadAll("Prefabs/Waves/Bonus");

        // Add resources to their respective lists
        foreach(Object prefab in levelOneWaves) {
            // Every folder's prefabs also go into the level six pool, so the hardest level mixes
            // all waves.
            m_LevelOneWaves.Add(prefab);
            m_LevelSixWaves.Add(prefab);
        }

        foreach(Object prefab in levelTwoWaves) {
            m_LevelTwoWaves.Add(prefab);
            m_LevelSixWaves.Add(prefab);
        }

        foreach(Object prefab in levelThreeWaves) {
            m_LevelThreeWaves.Add(prefab);
            m_LevelSixWaves.Add(prefab);
        }

        foreach(Object prefab in levelFourWaves) {
            m_LevelFourWaves.Add(prefab);
            m_LevelSixWaves.Add(prefab);
        }

        foreach(Object prefab in levelFiveWaves) {
            m_LevelFiveWaves.Add(prefab);
            m_LevelSixWaves.Add(prefab);
        }

        // Bonus waves have no numbered folder of their own and come only from the Bonus folder.
        foreach(Object prefab in bonusWaves) {
            m_BonusWaves.Add(prefab);
            m_LevelSixWaves.Add(prefab);
        }
    }

    /// <summary>
    /// Marks an aisle as occupied and frees it again after a delay
    /// that gets shorter as the game speed rises.
    /// </summary>
    /// <returns>The aisle.</returns>
    /// <param name="aisleNo">Aisle no.</param>
	IEnumerator ResetAisle (int aisleNo) {
		aisles[aisleNo].occupied = true;
		// The lock lasts 40 / gameSpeed seconds: at a speed of 20 that is 2 s, and it grows
		// shorter as speed rises.
		yield return new WaitForSeconds(1/HudManager.gameSpeed*40);
		aisles[aisleNo].occupied = false;
	}

	/// <summary>
	/// Works out whether there is room for a new wave and whether specials apply this quest, and
	/// handles the debug spawn keys and lane drawing.
	/// </summary>
	void Update () {
        GameObject[] levelWaves = GameObject.FindGameObjectsWithTag("LevelWave");

        GameObject levelWave;
        ObjectScroller levelWaveScroller;
        float levelWaveSizeX;
        
        // Starts at false, so two or more live waves always block generation.
        canGeneratePrefab = false;
        if(levelWaves.Length == 0) {
            canGeneratePrefab = true;
        } else if(levelWaves.Length == 1) {
            levelWave = levelWaves[0];
            levelWaveScroller = levelWave.GetComponent<ObjectScroller>();
            levelWaveSizeX = levelWaveScroller.levelWaveSizeX;
    
            // The wave's right edge is its root x plus its width; a new wave spawns at x = 20, so
            // it waits until the old edge reaches x = 25 or less. The rainbow zone allows up to x
            // = 100, giving more frequent bonus waves.
            if( levelWave.gameObject.transform.position.x + levelWaveSizeX <= 25 && EnvironmentManager.zone != "rainbow" ) {
                canGeneratePrefab = true;
            } else if ( levelWave.gameObject.transform.position.x + levelWaveSizeX <= 100 && EnvironmentManager.zone == "rainbow" ) {
                canGeneratePrefab = true;
            }
        }
        
        // Specials are wanted whenever the current quest names a target object.
        if( QuestManager.currentQuest.targetObj != null ) {
            generateSpecials = true;
        } else {
            generateSpecials = false;
        }

        // -------------- FOR TESTING ----------------
        // Press O to generate fence
        // Press T to generate tyre
        // Press S to generate squirrel
        // Press C to generate manhole
        if(Input.GetKeyDown(KeyCode.O))
        {
            GameObject specialFence = (GameObject)Instantiate(fence, new Vector3(50, 0.5f, Random.Range(horizontalMin, horizontalMax)), Quaternion.identity);
            specialFence.transform.parent = specialObjParent.transform;
            specialFence.transform.rotation = Quaternion.Euler( new Vector3(90f, 180f, 0f) );
            Shadow.addShadowToObject(specialFence);
        }
        if(Input.GetKeyDown(KeyCode.T))
        {
            GameObject specialTyre = (GameObject)Instantiate(tyre, new Vector3(50, 0.5f, Random.Range(horizontalMin, horizontalMax)), Quaternion.identity);
            specialTyre.transform.parent = specialObjParent.transform;
            Shadow.addShadowToObject(specialTyre);
        }
        if(Input.GetKeyDown(KeyCode.S))
        {
            GameObject specialSquirrel = (GameObject)Instantiate(squirrel, new Vector3(50, 0.5f, Random.Range(horizontalMin, horizontalMax)), Quaternion.identity);
            specialSquirrel.transform.parent = specialObjParent.transform;
            specialSquirrel.transform.rotation = Quaternion.Euler( new Vector3(0f, 60f, 0f) );

            specialSquirrel.GetComponent<Squirrel>().runSideStartZ = specialSquirrel.transform.position.z;
            specialSquirrel.GetComponent<Squirrel>().runSideEndZ = Random.Range(0, 2) == 0 ? curbL : curbR;
        }
        if(Input.GetKeyDown(KeyCode.C))
        {
            GameObject specialManhole = (GameObject)Instantiate(manhole, new Vector3(50, 0.5f, Random.Range(horizontalMin, horizontalMax)), Quaternion.identity);
            specialManhole.transform.parent = specialObjParent.transform;
            specialManhole.transform.rotation = Quaternion.Euler( new Vector3(0f, 60f, 0f) );

            // The manhole gets a scroller here; the other debug objects do not add one in this
            // method.
            specialManhole.AddComponent<ObjectScroller>();
        }
        // ---------------------------------------------

        for (int i = 0; i < slices + 1; i ++) {
            // Draws the outer lane edges in red and the inner edges in blue across x from 60 to
            // -10; Debug.DrawLine shows only in the editor's scene view.
            if(i == 0 || i == slices) {
            	Debug.DrawLine(new Vector3(60, 0, horizontalMin + i*sliceWidth), new Vector3((float)-10.0, 0, horizontalMin + i*sliceWidth), Color.red);
            } else {
            	Debug.DrawLine(new Vector3(60, 0, horizontalMin + i*sliceWidth), new Vector3((float)-10.0, 0, horizontalMin + i*sliceWidth), Color.blue);
            }
        }

        // Clears the particles once the rainbow zone ends, since GenerateIndependentObjects only
        // turns them on.
        if(EnvironmentManager.zone != "rainbow" && rainbowParticles.activeInHierarchy == true)
        {
            DisableRainbowParticles();
        }
	}

    /// <summary>
    /// The main procedural generator function. It is invoked every 0.5f seconds
    /// All objects are generated from this function.
    /// </summary>
    void Generator () {
        // Scenery runs first, so it keeps spawning while the game is paused, over, or waiting for
        // room.
        GenerateIndependentObjects();
        
        if(!canGeneratePrefab) {
            return;
        }
        
        if(HudManager.gameOver)
		{
			return;
		}
		
		if(UIControl.GetInstance().IsPaused())
		{
			return;
		}

        // ---------------------------------------------
        // Section Generation
        // ---------------------------------------------
        if(generationToggle)
        {
            // Special bonus generation
            if(nextWaveIsBonus)
            {
                // Outside the rainbow zone the bonus wave is taken out of its pool, so each
                // appears only once until LoadWaves runs again.
                int bonusIndex = Random.Range(0, m_BonusWaves.Count);
                specialObj = (GameObject)m_BonusWaves[bonusIndex];

                if(EnvironmentManager.zone != "rainbow") {
                    m_BonusWaves.RemoveAt(bonusIndex);
                }
                
                // In the rainbow zone the flag is still cleared, but the spawn step below is
                // skipped, so no wave is placed on this tick.
                nextWaveIsBonus = false;
            }
            else if( EnvironmentManager.zone != "rainbow" )     // Level generation
            {
                // Difficulties 1 to 5 remove the chosen wave from their pool; 6 picks from the
                // full pool and keeps it; any other value leaves specialObj unchanged.
                switch(HudManager.difficulty)
                {
                    case 1:
                        int l1SIndex = Random.Range(0, m_LevelOneWaves.Count);
                        
                        specialObj = (GameObject)m_LevelOneWaves[l1SIndex];
                        m_LevelOneWaves.RemoveAt(l1SIndex);
                        break;
                    case 2:
                        int l2SIndex = Random.Range(0, m_LevelTwoWaves.Count);

                        specialObj = (GameObject)m_LevelTwoWaves[l2SIndex];
                        m_LevelTwoWaves.RemoveAt(l2SIndex);
                        break;
                    case 3:
                        int l3SIndex = Random.Range(0, m_LevelThreeWaves.Count);
                        
                        specialObj = (GameObject)m_LevelThreeWaves[l3SIndex];
                        m_LevelThreeWaves.RemoveAt(l3SIndex);
                        break;
                    case 4:
                        int l4SIndex = Random.Range(0, m_LevelFourWaves.Count);
                        
                        specialObj = (GameObject)m_LevelFourWaves[l4SIndex];
                        m_LevelFourWaves.RemoveAt(l4SIndex);
                        break;
                    case 5:
                        int l5SIndex = Random.Range(0, m_LevelFiveWaves.Count);
                        
                        specialObj = (GameObject)m_LevelFiveWaves[l5SIndex];
                        m_LevelFiveWaves.RemoveAt(l5SIndex);
                        break;
                    case 6:
                        int l6SIndex = Random.Range(0, m_LevelSixWaves.Count);
                        
                        specialObj = (GameObject)m_LevelSixWaves[l6SIndex];
                        break;
                }
            }
            if( EnvironmentManager.zone != "rainbow" )
            {

                // The wave is spawned at x = 20, centred in z at -3.
                GameObject levelWaveObj = (GameObject)Instantiate(specialObj, new Vector3(20, 1, (horizontalMax + horizontalMin)/2), Quaternion.identity);
                levelWaveObj.transform.parent = specialObjParent.transform;
                
                levelWaveObj.transform.localRotation.Set(0f, 0f, 0f, 0);
                
                Transform[] levelWaveChildren = levelWaveObj.GetComponentsInChildren<Transform>();
				// Computed once for the whole wave, from the game speed at spawn time.
				float scaleFactor = 3.3f*(HudManager.gameSpeed / HudManager.gameSpeedStart);
                foreach( Transform item in levelWaveChildren ) {
                    float locY = 0.75f;
            
                    // Static, yOffset
                    if(item.gameObject.tag == "Coin" || item.gameObject.tag == "Special") {
                        // This doubling is overridden below for Coin and Special, whose box sizes
                        // are then set outright.
                        item.gameObject.GetComponent<BoxCollider>().size *= 2;
                        locY = item.position.y + 0.75f;
            
                        if( ObjectsUtil.getCoinSize(item.gameObject) == ObjectsUtil.COIN_SIZE_BIG ) {
                            locY += 0.5f;
                        }
                    } else if(item.gameObject.tag == "General Obstacle") {
                        locY = 0.75f;
                    } else if(item.gameObject.tag == "Bollard") {
                        locY = 1.2f;
                    } else if(item.gameObject.tag == "Ramp") {
                        item.gameObject.transform.rotation = Quaternion.Euler( new Vector3(0f, 60f, 0f) );
                        item.gameObject.GetComponent<tk2dSprite>().scale = new Vector3(3f, 3f, 3f);
                        
                        locY = .25f;
                    }

//                    Bobbables
                    if(item.gameObject.tag == "Coin" || item.gameObject.tag == "Special") {
                        ObjectBobbler itemBobText = item.gameObject.AddComponent<ObjectBobbler> ();
                        // Uses local x before the scaling further down, so the phase does not
                        // depend on speed.
                        itemBobText.timer = .05f*item.localPosition.x;
                    }
            
            		//assign appropriate sprite for static obstacles
                    if(item.gameObject.name == "Static Obstacle" && item.gameObject.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name == "cone") {
                        item.gameObject.GetComponent<tk2dSprite>().SetSprite("cone2");
                    }
                    if(item.gameObject.name == "Static Obstacle" && item.gameObject.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name == "bin2") {
                        item.gameObject.GetComponent<tk2dSprite>().SetSprite("bin1");
                    }
                    
                    
            
                    // Special Obstacle Delay Setup
                    // Perculiarities: Squirrel, Tyre
                    if(item.gameObject.name == "Squirrel") {
                        Squirrel item_squirrel = item.gameObject.GetComponent<Squirrel>();
                        item_squirrel.runSideStartZ = item.gameObject.transform.position.z;
                        // The squirrel runs from its spawn z to one of the two curbs, chosen at
                        // even odds.
                        item_squirrel.runSideEndZ = Random.Range(0, 2) == 0 ? curbL : curbR;
                    } else if(item.gameObject.name == "Tyre") {
                        float gameSpeed = HudManager.gameSpeed / HudManager.gameSpeedStart;

                        item.gameObject.transform.rotation = Quaternion.Euler( new Vector3(0f, 60f, 0f) );
                        item.gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
            
                        Tyre item_tyre = item.gameObject.GetComponent<Tyre>();
                        item_tyre.setDelayTimer(0.0f);
                        // The delay uses the unscaled local x divided by the speed ratio: x = 10
                        // at start speed waits 1.5 s, and at double speed 0.75 s.
                        item_tyre.setDelayDuration(item.localPosition.x*0.15f/gameSpeed);
                    }
            
                    // Shadow
                    if(item.gameObject.tag == "Coin" || item.gameObject.tag == "Special" || item.gameObject.tag == "General Obstacle" || item.gameObject.tag == "Bollard") {
                        // The shadow is added before the child is repositioned below.
                        GameObject itemShadow = Shadow.addShadowToObject(item.gameObject);
                        if( Player.isInCurbZ2(item.gameObject.transform) ) {
                            itemShadow.transform.Translate(new Vector3(0, 1, 0));
                        }
                    }

                    // The same spreading as for rainbow waves: x scaled by speed, y replaced, z
                    // spread by 2.05.
                    item.localPosition = new Vector3(item.localPosition.x*scaleFactor, locY, item.localPosition.z*2.05f);
            
                    if( item.gameObject.tag == "Coin" ) {
                        BoxCollider bc = (BoxCollider)item.gameObject.transform.collider;
                        bc.size = new Vector3(2, 2, 2);
                    }
            			
                    if (item.gameObject.tag == "Special") {
                    	BoxCollider bc = (BoxCollider)item.gameObject.transform.collider;
                    	bc.size = new Vector3(1, 1, 1);
                        item.gameObject.GetComponent<tk2dSprite>().scale *= 0.6f;
            
                        // With no active quest, the special is swapped for a coin. The new coin is
                        // created after the children array was taken, so this loop never rescales,
                        // lifts or shadows it.
                        if( !QuestManager.activeQuest ) {
                            ChangeSpecialToCoin(item);
                        } else {
                            item.gameObject.GetComponent<tk2dSprite>().SetSprite( QuestManager.currentQuest.targetObj );
                        }
                    } 
                }

            // Shifts the whole wave 6.1 units along its local z after its children are placed.
            levelWaveObj.transform.Translate(0, 0, -6.1f);
            
            } // End Level generation

        } // End section generation

    }
    
    /// <summary>
    /// Clones the scene object named Coin at the special's position under the same parent, recycles
    /// the special's shadow, then destroys the special; the call fails if no object named Coin
    /// exists.
    /// </summary>
    public static GameObject ChangeSpecialToCoin(Transform special) {
        GameObject newCoin = (GameObject)Instantiate(GameObject.Find("Coin"), special.gameObject.transform.position, Quaternion.identity);

        newCoin.transform.parent = special.parent;
        newCoin.transform.rotation = Quaternion.Euler( new Vector3(0f, 60f, 0f) );

        // Destory the specials shadow and free it's memory
        Shadow itemShadowScript = special.GetComponentInChildren<Shadow>();
        if (itemShadowScript != null) {
            // The shadow goes back to the ObjectsUtil pool rather than being destroyed with the
            // special.
            ObjectsUtil.RecycleShadow(itemShadowScript.gameObject);
        }

        // Destroy takes effect at the end of the frame, so the caller's loop can still hold this
        // transform.
        Destroy(special.gameObject);
        return newCoin;
    }

}

/// <summary>
/// Bobs an object up and down around its starting height over a 1.5 s cycle, with the phase offset
/// by the timer set when the component is added.
/// </summary>
public class ObjectBobbler : MonoBehaviour {
    public float timer;

    float rootY;
    float changeY;
    float duration = 1.5f;

    void Start() {
        // The base height is read once at start, so later height changes by other code become the
        // new bob centre only if they happen before Start.
        rootY = this.transform.position.y;
        changeY = 0.25f;
    }

    void Update () {
        timer += Time.deltaTime;
        if (timer >= duration) {
            // Wraps the timer into 0 to 1.5 s while keeping any overshoot, so the phase does not
            // drift.
            timer -= duration;
        }

        float newY = rootY;

        // The cycle has four 0.375 s segments: up by 0.25, back to rootY, down by 0.25, and back
        // up.
        float easingDuration = duration / 4;

        float wave2Start = duration / 2;
        
        if(timer <= easingDuration) {
            // Each segment is an Easing.ease call taking a mode, time into the segment, start
            // value, change and duration; the start values and changes line up so the four
            // segments join.
            newY = (float)Easing.ease(2, timer, rootY, changeY, easingDuration);
        }
        else if(timer <= wave2Start) {
            newY = (float)Easing.ease(1, timer - (easingDuration), rootY + changeY, changeY * -1, easingDuration);
        }
        else if(timer <= wave2Start + easingDuration) {
            newY = (float)Easing.ease(2, timer - (wave2Start), rootY, changeY * -1, easingDuration);
        }
        else {
            newY = (float)Easing.ease(1, timer - (wave2Start + easingDuration), rootY - changeY, changeY, easingDuration);
        }

        // Changes only y, so the horizontal motion from ObjectScroller is kept.
        this.transform.position = new Vector3(this.transform.position.x, newY, this.transform.position.z);
    }
}
