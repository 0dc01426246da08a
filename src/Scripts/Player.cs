/*
 * Drives the rider: a ride-in along x to HudManager.initialPosition, then steering in z each frame
 * between the curbs from tilt, one-touch or arrow input, with a sine-shaped hop after a ramp.
 * Trigger contacts add coins and specials to HudManager's static totals and remove the item with
 * its shadow, while an obstacle or bollard outside a hop ends the run unless god mode is on. Most
 * state is static and shared with UIControl, HudManager and GenerationManager; ChangeCharacter
 * works through the instance set in Awake, so a Player must have woken first.
 */
using UnityEngine;
using OG;

public class Player : MonoBehaviour {
    public static bool inPosition;
    public static bool oneButtonMode;
    public static bool accelerometer;
    public static float rotationMultiplier = 1;
    public GameObject questNotification;
    public GameObject speechBubble;
    public float rideInSpeed = 6;
    public float steerSpeed = 15;
    public float jumpTime = 1;
    public float jumpHeight = 4;

    /// <summary>
    /// Set in Awake, so the last Player to wake is the one ChangeCharacter restyles.
    /// </summary>
    private static Player s_instance;
    private int direction = 1;      // one-touch: the way the player travels
    /// <summary>
    /// Last frame's press, so one-touch flips once per press rather than every frame it is held.
    /// </summary>
    private bool wasPressed;
    private float airTime;          // above the road after a ramp

    void Awake() {
        s_instance = this;
    }

    public static void ChangeCharacter(string name) {
        s_instance.GetComponent<tk2dSprite>().SetSprite(name);
    }

    // t stands over a curb, outside the road
    public static bool isInCurbZ(Transform t) {
        // Uses horizontalMin/Max, not the curbL/curbR bounds Update clamps to.
        return t.position.z < GenerationManager.horizontalMin || t.position.z > GenerationManager.horizontalMax;
    }

    // the same for an item of a wave, where it ends up: a wave scales its items' z by 2.05 right after; a
    // level wave then moves by -6.1, while the rainbow zone's bonus wave stays
    public static bool isInCurbZ2(Transform t) {
        // Example: a wave at z 10 with an item at local z 2.5, outside the rainbow zone, gives 10
        // + 5.125 - 6.1 = 9.025.
        float z = t.parent.position.z + t.localPosition.z * 2.05f - (EnvironmentManager.zone == "rainbow" ? 0 : 6.1f);
        return z < GenerationManager.horizontalMin || z > GenerationManager.horizontalMax;
    }

    void Update() {
        if (UIControl.pauseDown) {
            // The request is cleared before the game-over check, so a press during game over is
            // dropped.
            UIControl.pauseDown = false;
            if (!HudManager.gameOver) {
                UIControl.GetInstance().TogglePause();
            }
        }
        if (HudManager.gameOver || UIControl.paused) {
            return;
        }

        Vector3 p = transform.position;
        // MoveTowards lands exactly on the target, so the equality ends the ride-in: from x -5 at
        // speed 6 with 0.5 s frames, -2, then 0.
        if (!inPosition) {
            float x = Mathf.MoveTowards(p.x, HudManager.initialPosition.x, rideInSpeed * Time.deltaTime);
            transform.position = new Vector3(x, p.y, p.z);
            inPosition = x == HudManager.initialPosition.x;
            return;
        }

        float steer = 0;
        if (accelerometer) {
            // Tilt y times the multiplier, held to -1..1: 0.3 at multiplier 2 steers 0.6.
            steer = Mathf.Clamp(Input.acceleration.y * rotationMultiplier, -1, 1);
        } else if (oneButtonMode) {
            // One-touch always moves; each new press of either arrow reverses it.
            bool pressed = UIControl.leftDown || UIControl.rightDown;
            if (pressed && !wasPressed) {
                direction = -direction;
            }
            wasPressed = pressed;
            steer = direction;
        } else if (UIControl.leftDown) {
            steer = -1;
        } else if (UIControl.rightDown) {
            steer = 1;
        }

        float y = HudManager.initialPosition.y;
        // airTime counts down from jumpTime; sin(pi*airTime/jumpTime) is 0 at both ends and 1
        // halfway, so with the defaults the rider peaks 4 above the base at 0.5 s.
        if (airTime > 0) {
            airTime = Mathf.MoveTowards(airTime, 0, Time.deltaTime);
            y += jumpHeight * Mathf.Sin(Mathf.PI * airTime / jumpTime);
        }
        // At steerSpeed 15 and 0.02 s a frame, full steer moves 0.3 units before the clamp to the
        // curbs.
        float z = Mathf.Clamp(p.z + steer * steerSpeed * Time.deltaTime, GenerationManager.curbL, GenerationManager.curbR);
        transform.position = new Vector3(p.x, y, z);
    }

    void OnTriggerEnter(Collider other) {
        GameObject hit = other.gameObject;
        if (HudManager.gameOver) {
            return;
        }

        if (hit.tag == "Coin") {
            bool big = ObjectsUtil.getCoinSize(hit) == ObjectsUtil.COIN_SIZE_BIG;
            // A big coin is worth 5, any other 1.
            HudManager.coinAmount += big ? 5 : 1;
            SoundManager.Instance.PlaySound3D(big ? EAudioEvent.AE_BigCoin : EAudioEvent.AE_Coin, transform.position);
            Collect(hit);
        } else if (hit.tag == "Special") {
            HudManager.specialAmount++;
            SoundManager.Instance.PlaySound3D(EAudioEvent.AE_Special, transform.position);
            Collect(hit);
            // Only with an active quest; the count is checked after this pickup is added.
            if (QuestManager.activeQuest && HudManager.specialAmount >= QuestManager.currentQuest.amountRequired) {
                CompleteQuest();
            }
        } else if (hit.tag == "Ramp" && airTime <= 0) {
            airTime = jumpTime;
            SoundManager.Instance.PlaySound3D(EAudioEvent.AE_Jump, transform.position);
        } else if ((hit.tag == "General Obstacle" || hit.tag == "Bollard") && airTime <= 0) {
            SoundManager.Instance.PlaySound3D(hit.tag == "Bollard" ? EAudioEvent.AE_Bollard : EAudioEvent.AE_Crashed, transform.position);
            // The bubble shows on every hit, god mode or not.
            Instantiate(speechBubble, transform.position + new Vector3(0, 3, 0), Quaternion.identity);
            if (!HudManager.godMode) {
                HudManager.gameOver = true;
                HudManager.gameJustEnded = true;
            }
        }
    }

    // the item goes, its shadow back to the pool
    void Collect(GameObject item) {
        // The shadow is looked for on the item and its children, and pooled before the item is
        // destroyed.
        Shadow shadow = item.GetComponentInChildren<Shadow>();
        if (shadow != null) {
            ObjectsUtil.RecycleShadow(shadow.gameObject);
        }
        Destroy(item);
    }

    // saved, the next quest set, and the notification on screen until its tap resumes generation
    void CompleteQuest() {
        QuestManager.getInstance().CompleteQuest();
        // Specials restart from 0 for the next quest, and generation stops.
        HudManager.specialAmount = 0;
        GenerationManager.generationToggle = false;
        Vector3 p = questNotification.transform.position;
        // Moves the notification to half the native screen height over one second, keeping its x
        // and z.
        iTween.MoveTo(questNotification, new Vector3(p.x, tk2dCamera.Instance.nativeResolutionHeight / 2, p.z), 1);
    }
}
