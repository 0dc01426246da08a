/*
 * Holds one run's shared state in static fields (coins, distance, speed, difficulty, end-of-run
 * flags) that other classes read and write, and drives the HUD from them. Each frame, Update
 * advances distance from gameSpeed while Player.inPosition is set, steps difficulty by distance
 * band, and refreshes the coin and quest counters. When gameOver and gameJustEnded are both set,
 * it either slows the world to a stop and then leaves the run, or leaves at once on a manual quit.
 * Leaving the run saves the coin total and shows the end box, where a bar counts coins up toward
 * the next unlock target. Start must run before ResetStats, because ResetStats uses s_instance,
 * player and pauseButton, which Start sets.
 */
using UnityEngine;
using System.Collections;
using OG;

public class HudManager : MonoBehaviour {
    public static int points;
    private static HudManager s_instance;
    /// <summary>
    /// Whole-unit distance, always the floor of distancef.
    /// </summary>
    public static int distance;
    public static int distCount = 0;
    public static int specialAmount = 0;
    public static int cashLevel;
    public static int difficulty = 1;
    /// <summary>
    /// Last difficulty level already applied, so ChangeDifficulty tweens speed only once per level
    /// change.
    /// </summary>
    public static int difficultyTracker;
    /// <summary>
    /// World scroll speed; difficulty tweens, pause, menus and the end sequence all write it.
    /// </summary>
    public static float gameSpeed = 0;
    public static float gameSpeedStart;
    /// <summary>
    /// Coins collected this run. CoinTracking compares it against currentCoins to find how many are
    /// new.
    /// </summary>
    public static float coinAmount;
    /// <summary>
    /// Only zeroed in ResetStats; nothing shown here reads it.
    /// </summary>
    public static float coinsThisRun;
    /// <summary>
    /// Saved total plus this run's coins, kept up to date by CoinTracking and written to Save by
    /// GoOutOfGame.
    /// </summary>
    public static float totalCoins;
    /// <summary>
    /// Saved coin total read at reset; the end screen subtracts it from totalCoins to get this
    /// run's gain.
    /// </summary>
    public static float totalCoinsAtStart;
    /// <summary>
    /// Coin threshold for the level-up effect; ResetStats sets it to 100 and CoinTracking doubles
    /// it each time totalCoins reaches it.
    /// </summary>
    public static float numOfCoinsToMoveUp;
    /// <summary>
    /// Last value of (coinAmount mod threshold) / threshold, used to notice when the coin count
    /// changed.
    /// </summary>
    public static float yMod;
    public static float startZ;
    public static float distancef;
    public static bool gameOver;
    public static bool godMode;
    public static bool gameJustEnded = false;
    /// <summary>
    /// Starts at 10 and grows by each difficulty step's speed increase.
    /// </summary>
    public static float globalAnimFPS = 10f;
    public static string playerName = "Billy";
    public static bool manualQuit = false;
    public Camera uiCamera;
    public bool goalsOn;
    public bool achievementsOn;
    public static Transform player;
    public tk2dTextMesh cashBox;
    public tk2dTextMesh questBox;
    public tk2dTextMesh questTitleBox;
    public tk2dTextMesh endMesh;
    public tk2dSprite optionsBG;
    /// <summary>
    /// Last coinAmount seen by CoinTracking; it is also the number shown in the cash box.
    /// </summary>
    public static float currentCoins;
    public static float currentSpecial;
    public tk2dTextMesh nextUnlockMesh;
    public tk2dSprite nextUnlockBar;
    public tk2dSprite nextUnlockSprite;
    /// <summary>
    /// Full-width x scale of the unlock bar; the fill is drawn as percentage times this value.
    /// </summary>
    private float nextUnlockBarInitialScale;
    private float nextUnlockSpeed = 1;
    /// <summary>
    /// Coin count shown while the end bar animates; it climbs from totalCoinsAtStart toward
    /// totalCoins.
    /// </summary>
    private float nextUnlockProgressCurrentCoins;
    private float nextUnlockProgressCurrentPercentage;
    /// <summary>
    /// Targets crossed so far during the end animation; the next field counts the ones still to
    /// cross.
    /// </summary>
    private int nextUnlockWillReachTargetsCount;
    private int nextUnlockWillReachTargetsAmount;
    /// <summary>
    /// Bar fill to finish on, measured within the target band that contains totalCoins.
    /// </summary>
    private float nextUnlockWillReachTargetsFinalPercentage;
    private bool nextUnlockCashometerDone;
    public GameObject cashometer;
    public GameObject questometer;
    public GameObject endBox;
    public GameObject nextLevelEffect;
    public GameObject menuManager;
    public GameObject endPoint;
    public GameObject boxEndPoint;
    public GameObject endFarm;
    public GameObject menu;
    public GameObject fillBox;
    public static GameObject pauseButton;
public static AudioSource vehicleSound;
    public static AudioSource cashUpSound;
    public static Vector3 initialPosition;

    /// <summary>
    /// Starts a looping vehicle sound at 0.4 volume, a bike for "Lulu" or "Dinga" and a skateboard
    /// for any other name. turnOff stops the handle last stored in vehicleSound.
    /// </summary>
    public static void SetBGSound(string character, bool turnOff) {
        if (!turnOff) {
            if (character == "Lulu" || character == "Dinga") {
                vehicleSound = SoundManager.Instance.PlayLooping(EAudioEvent.AE_Bike, 0.4f);
            }
            else {
                vehicleSound = SoundManager.Instance.PlayLooping(EAudioEvent.AE_Skateboard, 0.4f);
            }
        }
        else {
            SoundManager.Instance.StopLoopingSound(vehicleSound);
        }
    }

    /// <summary>
    /// Puts every per-run static back to its start value. Removes spawned waves and obstacles,
    /// moves the player back, reloads waves and reads the saved coin total. The quest and coin
    /// displays are redrawn afterwards.
    /// </summary>
    public static void ResetStats() {
        points = 0;
        distance = 0;
        distancef = 0;
        coinAmount = 0;
        coinsThisRun = 0;
        totalCoins = 0;
        totalCoinsAtStart = 0;
        specialAmount = 0;
		numOfCoinsToMoveUp = 100;
		gameSpeed = 0;
        gameSpeedStart = 20f;
        cashLevel = 1;
        gameOver = false;
        yMod = 0;
        Player.inPosition = false;
        gameJustEnded = false;
        gameOver = false;
        globalAnimFPS = 10f;
        manualQuit = false;
        GenerationManager.generationToggle = false;
        difficulty = 1;
        difficultyTracker = 1;
		pauseButton.SetActive(true);
        // First the player returns to the position captured in Start, then x is forced to -12 and
        // z to the value recorded in Start.
        player.position = initialPosition;
        player.GetComponent<tk2dSpriteAnimator>().Paused = false;
        GameObject[] waves = GameObject.FindGameObjectsWithTag("LevelWave");
        GameObject[] objs = GameObject.FindGameObjectsWithTag("General Obstacle");
        // Shadows inside each wave go to ObjectsUtil.RecycleShadow before the wave itself is
        // destroyed.
        foreach (GameObject wave in waves) {
            Shadow[] shadows = wave.GetComponentsInChildren<Shadow>();
            foreach (Shadow shadow in shadows) {
                ObjectsUtil.RecycleShadow(shadow.gameObject);
            }
            Destroy(wave);
        }
        foreach (GameObject obj in objs) {
            Destroy(obj);
        }
        player.position = new Vector3(-12f, player.position.y, startZ);
        QuestManager.getInstance().Reset();
        s_instance.QuestTracking();
        if (GenerationManager.s_instance != null) {
            GenerationManager.s_instance.LoadWaves();
        }
        Save save = Save.getInstance();
        // currentCoins is zeroed and totalCoins reseeded from the save, so the next CoinTracking
        // delta counts only coins from the new run.
        currentCoins = 0;
        totalCoinsAtStart = save.getTotalCoins();
        totalCoins = totalCoinsAtStart;
        s_instance.CoinTrackingUI();
    }

    public static HudManager GetInstance() {
        return s_instance;
    }

    /// <summary>
    /// Registers the singleton and caches the player and pause button. gameOver starts true, so
    /// AdjustDifficulty does nothing until a run begins.
    /// </summary>
    void Start() {
        s_instance = this;

        player = GameObject.Find("Player").transform;
        pauseButton = GameObject.Find("Pause Button");
        startZ = player.position.z;
        gameOver = true;
        // Read once here, while the bar is still at full width.
        nextUnlockBarInitialScale = nextUnlockBar.GetComponent<tk2dSprite>().scale.x;
        Save save = Save.getInstance();
        QuestManager.UpdateRec();
        
        initialPosition = player.position;
        CoinTrackingUI();
    }

    void SetPlayerBack(float val) {
        player.position = new Vector3(val, player.position.y, player.position.z);
    }

    /// <summary>
    /// onupdate callback for the difficulty speed tween. It drops updates while the run is over or
    /// paused, so a running tween cannot restart motion after PauseGame set gameSpeed to 0.
    /// </summary>
    void AdjustSpeedTween(float val) {
        if (gameOver || UIControl.paused) {
            return;
        }
        SetSpeed(val);
    }
    void SetSpeed(float val) {
        gameSpeed = val;
    }
    void SetZoom(float val) {
        Camera.main.orthographicSize = val;
    }



    /// <summary>
    /// On a new level, tweens gameSpeed up by speedIncrease over time seconds with ease-out. The
    /// same increase is added to EnvironmentManager.spawnDistance (truncated to int) and to
    /// globalAnimFPS. Example: reaching level 2 gives +4 speed over 5 s, spawnDistance +4 and
    /// globalAnimFPS 10 to 14.
    /// </summary>
    void ChangeDifficulty(int diffIn, float speedIncrease, float time) {
        difficulty = diffIn;
        if (difficulty != difficultyTracker) {
            iTween.ValueTo(gameObject, iTween.Hash("from", gameSpeed, "to", gameSpeed + speedIncrease, "time", time, "onupdatetarget", gameObject, "onupdate", "AdjustSpeedTween", "easetype", iTween.EaseType.easeOutQuad));
            difficultyTracker = difficulty;
            EnvironmentManager.spawnDistance += (int) speedIncrease;
			globalAnimFPS += speedIncrease;
        }
    }

    /// <summary>
    /// Bands run 0–200 level 1, 201–400 level 2, 401–800 level 3, 801–1600 level 4, 1601–2400 level
    /// 5, and above that level 6. Each level's increase is applied once, so climbing from 1 to 6
    /// adds 4+5+6+7+8 = 30 speed in total.
    /// </summary>
    void AdjustDifficulty(int distance) {
        int one = 200;
        int two = 400;
        int three = 800;
        int four = 1600;
         int five = 2400;
        if (!gameOver) {
            if (distance >= 0 && distance <= one) {
                ChangeDifficulty(1, 0, 5);

            }
            else if (distance > one && distance <= two) {
                ChangeDifficulty(2, 4, 5);
            }
            else if (distance > two && distance <= three) {
                ChangeDifficulty(3, 5, 5);
            }
            else if (distance > three && distance <= four) {
                ChangeDifficulty(4, 6, 5);
            }
            else if (distance > four && distance <= five) {
                ChangeDifficulty(5, 7, 5);
            }
            else {
                ChangeDifficulty(6, 8, 5);
            }
        }

    }

    /// <summary>
    /// Grows the object to 1.2 × 0.125 = 0.15 over 0.2 s, then shrinks it back to 0.125. This
    /// assumes 0.125 is its resting scale.
    /// </summary>
    IEnumerator Pulse(GameObject thingToPulse) {
        float scaleVal = .125f;
        Vector3 scale = new Vector3(scaleVal * 1.2f, scaleVal * 1.2f, scaleVal * 1.2f);

        float time = .2f;
        iTween.ScaleTo(thingToPulse, scale, time);
        yield return new WaitForSeconds(time);
        iTween.ScaleTo(thingToPulse, new Vector3(scaleVal, scaleVal, scaleVal), time );
    }
    
    /// <summary>
    /// Adds only the coins gained since last frame to totalCoins and pulses the cashometer. When
    /// the threshold fraction changes, the display is redrawn. If totalCoins (which includes the
    /// saved total) has reached the threshold, the threshold doubles and an effect spawns at the
    /// player. Example: with a threshold of 100, coinAmount 150 gives a fraction of 0.5.
    /// </summary>
    void CoinTracking() {
        if (currentCoins != coinAmount) {
            totalCoins += (coinAmount - currentCoins);
            StartCoroutine( Pulse(cashometer) );
            currentCoins = coinAmount;
        }
        float yModifier = (coinAmount % numOfCoinsToMoveUp) / numOfCoinsToMoveUp;

        if (yMod != yModifier) {
            if (totalCoins >= numOfCoinsToMoveUp) {
                numOfCoinsToMoveUp = numOfCoinsToMoveUp * 2;
                GameObject effect = (GameObject)Instantiate(nextLevelEffect, player.transform.position, Quaternion.identity);
                // The level-up burst moves 1.5× faster and gets an ObjectScroller.
                effect.particleSystem.startSpeed = effect.particleSystem.startSpeed * 1.5f;
                effect.AddComponent<ObjectScroller>();
            }
            CoinTrackingUI();
            yMod = yModifier;
        }
    }

    void CoinTrackingUI() {
        cashBox.text = currentCoins.ToString();
        cashBox.Commit();
    }

    /// <summary>
    /// Pulses the quest counter when specialAmount changes. It shows "collected / required" only
    /// while the current quest has a setter, and an empty label otherwise.
    /// </summary>
    void QuestTracking() {

        if (currentSpecial != specialAmount) {
            StartCoroutine(Pulse(questometer));
            currentSpecial = specialAmount;
        }
            if (QuestManager.currentQuest.questSetter != null) {
                questBox.text = specialAmount.ToString() + " / " + QuestManager.currentQuest.amountRequired;
                questBox.Commit();
            }
            else {
                questBox.text = string.Empty;
                questBox.Commit();
            }
    }

    /// <summary>
    /// Saves totalCoins truncated to int, stops generation and turns off the game UI camera. Moves
    /// the menu camera to endPoint and fills the end text, with "coin" for exactly 1. The end box
    /// slides in over 2 s while the cashometer is set up. The total line starts at the old total
    /// because the bar animation counts it up.
    /// </summary>
    void GoOutOfGame() {
        Save.getInstance().setTotalCoins((int)totalCoins);
        Save.getInstance().save();

        menuManager.SetActive(true);
        gameSpeed = 0;
        uiCamera.enabled = false;
        menuManager.GetComponent<MenuManager>().MoveCamera(endPoint, false);
        GenerationManager.generationToggle = false;
        endBox.SetActive(true);
        int gameTotal = (int)(totalCoins - totalCoinsAtStart);
        endMesh.text = "This game: " + gameTotal + " " + ((gameTotal == 1) ? "coin" : "coins") + "\nTotal coins: " + (int)totalCoinsAtStart + ((totalCoinsAtStart == 1) ? " coin" : " coins");
        endMesh.Commit();
        iTween.MoveTo(endBox, boxEndPoint.transform.position, 2);
        PrepareCashometer();
    }

    /// <summary>
    /// Keeps the handle so UpdateFinalCashometer can stop or restart the sound.
    /// </summary>
    void CoinBarSound() {
        cashUpSound = SoundManager.Instance.Play(EAudioEvent.AE_CashUp, 1f);
    }
    
    /// <summary>
    /// Sets the end bar to where the saved total sat before this run, for example half full at 200
    /// coins between targets 100 and 300. It picks the farm sprite for the highest target already
    /// reached and records how many targets this run crossed.
    /// </summary>
    void PrepareCashometer() {
        int nextTargetBefore = ProgressManager.GetNextCoinTarget((int)totalCoinsAtStart);
        int nextTargetAfter = ProgressManager.GetNextCoinTarget();
        int prevTargetBefore = ProgressManager.MakePreviousCoinTarget(nextTargetBefore);
        int prevTargetAfter = ProgressManager.MakePreviousCoinTarget(nextTargetAfter);

        nextUnlockProgressCurrentCoins = totalCoinsAtStart;
        nextUnlockProgressCurrentPercentage = (float)(totalCoinsAtStart - prevTargetBefore) / (float)(nextTargetBefore - prevTargetBefore);

        if (totalCoinsAtStart >= ProgressManager.TARGET_5) {
            endFarm.GetComponent<tk2dSprite>().SetSprite("farm_progress_5");
        } else if (totalCoinsAtStart >= ProgressManager.TARGET_4) {
            endFarm.GetComponent<tk2dSprite>().SetSprite("farm_progress_4");
        } else if (totalCoinsAtStart >= ProgressManager.TARGET_3) {
            endFarm.GetComponent<tk2dSprite>().SetSprite("farm_progress_3");
        } else if (totalCoinsAtStart >= ProgressManager.TARGET_2) {
            endFarm.GetComponent<tk2dSprite>().SetSprite("farm_progress_2");
        } else if (totalCoinsAtStart >= ProgressManager.TARGET_1) {
            endFarm.GetComponent<tk2dSprite>().SetSprite("farm_progress_1");
        } else {
            endFarm.GetComponent<tk2dSprite>().SetSprite("farm_progress_0");
        }

        nextUnlockWillReachTargetsCount = 0;
        nextUnlockWillReachTargetsAmount = ProgressManager.CountTargetsBetween((int)totalCoinsAtStart, (int)totalCoins);
        nextUnlockWillReachTargetsFinalPercentage = (float)(totalCoins - prevTargetAfter) / ((float)nextTargetAfter - (float)prevTargetAfter);

        nextUnlockSpeed = (totalCoins - totalCoinsAtStart) / 5f;
        if (nextUnlockSpeed < 10f) {
            nextUnlockSpeed = 10f;
        }

        nextUnlockCashometerDone = false;
        nextUnlockBar.GetComponent<tk2dSprite>().scale = new Vector3(nextUnlockProgressCurrentPercentage * nextUnlockBarInitialScale, nextUnlockBar.GetComponent<tk2dSprite>().scale.y, nextUnlockBar.GetComponent<tk2dSprite>().scale.z);

        // With no target left, the bar is drawn full and marked done with no animation. Otherwise
        // sound and counting start after 2 s, matching the end box slide, and then tick about
        // every 0.016 s.
        if (nextTargetBefore == ProgressManager.TARGET_NONE) {
            nextUnlockBar.GetComponent<tk2dSprite>().scale = new Vector3(nextUnlockBarInitialScale, nextUnlockBar.GetComponent<tk2dSprite>().scale.y, nextUnlockBar.GetComponent<tk2dSprite>().scale.z);
            nextUnlockCashometerDone = true;
        } else {
            Invoke("CoinBarSound", 2f);
            InvokeRepeating("UpdateFinalCashometer", 2f, 0.016f);
        }
    }

    /// <summary>
    /// Each tick raises the shown count by 30 × Time.deltaTime, recomputes the fill within the
    /// current target band and rewrites the end text. Crossing a target swaps the farm sprite,
    /// fires two doubled particle bursts on the Menu layer and plays the end sound. The loop
    /// cancels itself when no target remains or the count reaches totalCoins.
    /// </summary>
    void UpdateFinalCashometer() {
        // Local copy that hides the static field of the same name; it holds the count from before
        // this tick's increase.
        float currentCoins = nextUnlockProgressCurrentCoins;
        float nextTarget = ProgressManager.GetNextCoinTarget((int)currentCoins);
        if (nextTarget == ProgressManager.TARGET_NONE) {
            nextUnlockCashometerDone = true;
            SoundManager.Instance.StopLoopingSound(cashUpSound);
            nextUnlockBar.GetComponent<tk2dSprite>().scale = new Vector3(nextUnlockBarInitialScale, nextUnlockBar.GetComponent<tk2dSprite>().scale.y, nextUnlockBar.GetComponent<tk2dSprite>().scale.z);
            CancelInvoke("UpdateFinalCashometer");
            return;
        }
        float prevTarget = ProgressManager.MakePreviousCoinTarget((int)nextTarget);

        nextUnlockProgressCurrentCoins += 30f * Time.deltaTime;
        nextUnlockProgressCurrentPercentage = (float)(currentCoins - prevTarget) / (float)(nextTarget - prevTarget);

        int gameTotal = (int)(totalCoins - totalCoinsAtStart);
        endMesh.text = "This game: " + gameTotal + " " + ((gameTotal == 1) ? "coin" : "coins") + "\nTotal coins: " + (int)nextUnlockProgressCurrentCoins + (((int)nextUnlockProgressCurrentCoins == 1) ? " coin" : " coins");
        endMesh.Commit();

        nextUnlockBar.GetComponent<tk2dSprite>().scale = new Vector3(nextUnlockProgressCurrentPercentage * nextUnlockBarInitialScale, nextUnlockBar.GetComponent<tk2dSprite>().scale.y, nextUnlockBar.GetComponent<tk2dSprite>().scale.z);

        if (nextUnlockProgressCurrentCoins >= nextTarget) {
            endFarm.GetComponent<tk2dSprite>().SetSprite("farm_progress_" + ProgressManager.GetBoundary(nextTarget));
            // The bar drops to a sliver for the new band after a target is crossed.
            nextUnlockProgressCurrentPercentage = 0.01f;

            GameObject effect1 = (GameObject)Instantiate(nextLevelEffect, endBox.transform.FindChild("Cashometer").FindChild("BarBang").position, Quaternion.identity);
            GameObject effect2 = (GameObject)Instantiate(nextLevelEffect, endBox.transform.FindChild("Cashometer").FindChild("FarmBang").position, Quaternion.identity);
            effect1.layer = LayerMask.NameToLayer("Menu");
            effect2.layer = LayerMask.NameToLayer("Menu");
            effect1.particleSystem.startSize = effect1.particleSystem.startSize * 2;
            effect1.particleSystem.emissionRate = effect1.particleSystem.emissionRate * 2;
            effect1.particleSystem.startLifetime = effect1.particleSystem.startLifetime * 2;
            effect2.particleSystem.startSize = effect2.particleSystem.startSize * 2;
            effect2.particleSystem.emissionRate = effect2.particleSystem.emissionRate * 2;
            effect2.particleSystem.startLifetime = effect2.particleSystem.startLifetime * 2;

            // The cash-up sound restarts only if another target lies beyond this one.
            if (ProgressManager.GetNextCoinTarget((int)nextTarget) != ProgressManager.TARGET_NONE) {
                SoundManager.Instance.StopLoopingSound(cashUpSound);
                cashUpSound = SoundManager.Instance.Play(EAudioEvent.AE_CashUp, 1f);
            } else {
                SoundManager.Instance.StopLoopingSound(cashUpSound);
            }
            SoundManager.Instance.Play(EAudioEvent.AE_CashEnd, 1f);
            nextUnlockWillReachTargetsAmount--;
            nextUnlockWillReachTargetsCount++;
        } else if (nextUnlockProgressCurrentCoins >= totalCoins) {
            nextUnlockCashometerDone = true;
            // Clamps the overshoot so the text and final fill match the real total.
            nextUnlockProgressCurrentCoins = totalCoins;
            SoundManager.Instance.StopLoopingSound(cashUpSound);
            nextUnlockProgressCurrentPercentage = nextUnlockWillReachTargetsFinalPercentage;
            CancelInvoke("UpdateFinalCashometer");
        }
    }

    /// <summary>
    /// Static accessor; it needs Start to have set s_instance.
    /// </summary>
    public static bool isCashometerDone() {
        return s_instance.nextUnlockCashometerDone;
    }

    /// <summary>
    /// Hides pause and stops generation and the vehicle loop. gameSpeed is tweened to 0 over 2 s
    /// through SetSpeed, because AdjustSpeedTween ignores updates once gameOver is set. GoOutOfGame
    /// runs when that tween ends.
    /// </summary>
    void RunEndSequence() {
        menu.SetActive(true);
        GenerationManager.generationToggle = false;
		pauseButton.SetActive(false);
        SoundManager.Instance.StopLoopingSound(vehicleSound);
        iTween.ValueTo(gameObject, iTween.Hash("from", gameSpeed, "to", 0, "time", 2, "onupdatetarget", gameObject, "onupdate", "SetSpeed", "easetype", iTween.EaseType.easeOutQuad));
        Invoke("GoOutOfGame", 2f);

    }

    void Update() {
        // "acc" is chosen whenever gameOver is false. The other sprites follow the MenuManager
        // wipe prompt state.
        if (optionsBG != null) {
            if (gameOver && !MenuManager.askWiped && !MenuManager.wiped) {
                optionsBG.SetSprite("normal");
            } else if (gameOver && MenuManager.askWiped && !MenuManager.wiped) {
                optionsBG.SetSprite("confirm");
            } else if (gameOver && MenuManager.askWiped && MenuManager.wiped) {
                optionsBG.SetSprite("cleared");
            } else {
                        optionsBG.SetSprite("acc");
            }
        }
        // gameJustEnded is a one-shot signal, cleared here after handling. With godMode on and no
        // manual quit, it is only cleared.
        if (gameOver && gameJustEnded) {

            if (!manualQuit && !godMode) {
                RunEndSequence();
            } else if (manualQuit) {
               GoOutOfGame();
            }
            
            gameJustEnded = false;
            GenerationManager.generationToggle = false;

        }

        if (Player.inPosition) {
            // Distance grows at 0.4 × gameSpeed per second; at speed 20 that is 8 units per
            // second, so level 2 starts after about 25 s.
            distancef += gameSpeed * .4f * Time.deltaTime;
            distance = Mathf.FloorToInt(distancef);
            if (!UIControl.paused) {
                AdjustDifficulty(distance);
            }
            
        }

        CoinTracking();
        QuestTracking();

        // Set every frame so the device screen does not dim during play.
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
    }
}
