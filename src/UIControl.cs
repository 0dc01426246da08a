/*
 * Runs the in-game pause menu and the option toggles, taking clicks from SimpleButton through
 * buttonPressed. Settings are loaded from Save into static flags that Player, HudManager and
 * FingerPress read. Each toggle flips its flag, updates the button's icon or label and writes the
 * value back to Save. Pausing stores gameSpeed in tempSpeed, zeros it, stops generation, freezes
 * the player animation and stops the vehicle loop, and unpausing restores them. Quitting raises
 * HudManager's end flags so HudManager.Update leaves the run on its next frame. Update shows or
 * hides the clear-data panel and accelerometer button by game and wipe state.
 */
using UnityEngine;
using OG;

public class UIControl : MonoBehaviour {
    public static bool leftDown;
    public static bool rightDown;
    public static bool pauseDown;
    public SimpleButton continueButton;
    public SimpleButton quitButton;
    public SimpleButton pauseButton;
    public SimpleButton godButton;
    public SimpleButton oneTouchButton;
    public SimpleButton accelButton;
    public SimpleButton modeTogglerButton;
    public SimpleButton optionsButton;
    public GameObject menuManager;
    public GameObject endPoint;
    public GameObject optionPoint;
    public GameObject clearDataPanel;
    public GameObject endBox;
    public Camera uiCamera;
    public tk2dTextMesh endMesh;
    float savedTimeScale;
       


    /// <summary>
    /// gameSpeed from the moment of pausing, restored by UnPauseGame.
    /// </summary>
    public static float tempSpeed;

    /// <summary>
    /// Read by HudManager so difficulty tweens and distance steps hold off while paused.
    /// </summary>
    public static bool paused;
    public GameObject pauseMenu;

    private static UIControl s_instance;

    public static UIControl GetInstance() {
        return s_instance;
    }

    /// <summary>
    /// Copies saved options into the static flags and matches the button visuals to them. Start
    /// calls it.
    /// </summary>
    public void SetButtons() {
        Save save = Save.getInstance();
        HudManager.godMode = save.isGodMode();
        Player.oneButtonMode = save.isOneTouchMode();
        Player.accelerometer = save.isAccelerometerMode();
        FingerPress.modeToggle = save.isControlModeA();

        accelButton.GetComponent<tk2dSprite>().FlipX = Player.accelerometer;
        godButton.gameObject.transform.FindChild("Toggle Icon").gameObject.SetActive(HudManager.godMode);
        modeTogglerButton.GetComponentInChildren<tk2dTextMesh>().text = FingerPress.modeToggle ? "Control Mode A" : "Control Mode B";
        modeTogglerButton.GetComponentInChildren<tk2dTextMesh>().Commit();
    }

    void Start() {
        s_instance = this;

        // Resets time scale to normal speed at scene start.
        Time.timeScale = 1;
        pauseMenu.SetActive(false);

        SetButtons();
    }

    /// <summary>
    /// Compares the sender reference with each configured button. Continue and pause both toggle
    /// pause.
    /// </summary>
    public void buttonPressed(SimpleButton sender) {
        if (sender == continueButton || sender == pauseButton) {
            TogglePause();
        }

        if (sender == godButton) {
            SoundManager.Instance.Play(EAudioEvent.AE_MenuSelect, 1);
            HudManager.godMode = !HudManager.godMode;
            godButton.gameObject.transform.FindChild("Toggle Icon").gameObject.SetActive(HudManager.godMode);
            Save.getInstance().setGodMode(HudManager.godMode);
        }

        if (sender == oneTouchButton) {
            SoundManager.Instance.Play(EAudioEvent.AE_MenuSelect, 1);
            Player.oneButtonMode = !Player.oneButtonMode;
            Save.getInstance().setOneTouchMode(Player.oneButtonMode);
        }

        if (sender == accelButton) {
            SoundManager.Instance.Play(EAudioEvent.AE_MenuCancel, 1);
            // The sprite is flipped from the negated old value, which equals the new flag set on
            // the next line.
            accelButton.GetComponent<tk2dSprite>().FlipX = !Player.accelerometer;
            Player.accelerometer = !Player.accelerometer;
            Save.getInstance().setAccelerometerMode(Player.accelerometer);
        }

        if (sender == modeTogglerButton) {
            SoundManager.Instance.Play(EAudioEvent.AE_MenuSelect, 1);
            FingerPress.modeToggle = !FingerPress.modeToggle;
            modeTogglerButton.GetComponentInChildren<tk2dTextMesh>().text = FingerPress.modeToggle ? "Control Mode A" : "Control Mode B";
            modeTogglerButton.GetComponentInChildren<tk2dTextMesh>().Commit();
            Save.getInstance().setControlModeA(FingerPress.modeToggle);
        }
        // Opens the options screen: speed stops, the game camera turns off, and the menu camera
        // moves to optionPoint with the end box hidden.
        if (sender == optionsButton) {
            SoundManager.Instance.Play(EAudioEvent.AE_MenuSelect, 1);
            menuManager.transform.parent.gameObject.SetActive(true);
            HudManager.gameSpeed = 0f;
            uiCamera.enabled = false;
            pauseMenu.SetActive(false);
            menuManager.SetActive(true);
            menuManager.GetComponent<MenuManager>().MoveCamera(optionPoint, false);
            endBox.SetActive(false);
        }else if (sender == quitButton) {
            FlurryWrapper.LogEvent("Back To Menu");
            SoundManager.Instance.Play(EAudioEvent.AE_MenuBack, 1);
            pauseMenu.SetActive(false);
            menuManager.transform.parent.gameObject.SetActive(true);
            menuManager.SetActive(true);
            SoundManager.Instance.StopLoopingSound(HudManager.vehicleSound);
            HudManager.gameOver = true;
            HudManager.gameJustEnded = true;
            HudManager.manualQuit = true;
            HudManager.gameSpeed = 0;
            GameObject.Find("Player").GetComponent<tk2dSpriteAnimator>().Paused = true;
            MusicManager.Instance.PlayMusic(OG.Audio.EMusicId.FrontEnd);
            uiCamera.enabled = false;
            // This run's coins, the live total minus the saved total at run start.
            int gameTotal = (int)(HudManager.totalCoins - HudManager.totalCoinsAtStart);
            endMesh.text = "Well done " + HudManager.playerName + "! \nYou raised " + gameTotal + " " + ((gameTotal == 1) ? "coin" : "coins") + " for the community!" + "\nDistance travelled: " + HudManager.distance;
            endMesh.Commit();
            clearDataPanel.SetActive(true);
        }
    }

    public bool IsPaused() {
        return paused;
    }

    public void TogglePause() {
        if (!paused) {
            paused = true;
            PauseGame();
        }
        else {
            paused = false;
            UnPauseGame();
        }
    }

    /// <summary>
    /// The speed is saved before being zeroed so UnPauseGame can restore it. Generation, the player
    /// animation and the vehicle sound stop as well.
    /// </summary>
    void PauseGame() {
        tempSpeed = HudManager.gameSpeed;
        HudManager.gameSpeed = 0;
        GenerationManager.generationToggle = false;
        GameObject.Find("Player").GetComponent<tk2dSpriteAnimator>().Paused = true;
        HudManager.SetBGSound(HudManager.playerName, true);
        pauseMenu.SetActive(true);
        paused = true;
        SoundManager.Instance.Play(EAudioEvent.AE_MenuSelect, 1);

    }

    /// <summary>
    /// Restores the saved speed, turns generation back on and restarts the vehicle loop for the
    /// current player name.
    /// </summary>
    void UnPauseGame() {
        HudManager.gameSpeed = tempSpeed;
        GameObject.Find("Player").GetComponent<tk2dSpriteAnimator>().Paused = false;
        GenerationManager.generationToggle = true;
        pauseMenu.SetActive(false);
        paused = false;
        HudManager.SetBGSound(HudManager.playerName, false);
        SoundManager.Instance.Play(EAudioEvent.AE_MenuSelect, 1);

    }

    /// <summary>
    /// Mutes all audio when the app is paused while Time.timeScale is 0.
    /// </summary>
    void OnApplicationPause(bool pause) {
        if (Time.timeScale == 0f) {
            AudioListener.pause = true;
        }
    }

    /// <summary>
    /// Each frame, the clear-data panel shows only while the game is over and no wipe was
    /// requested. The accelerometer button shows only when gameOver is false.
    /// </summary>
    void Update() {

        if (HudManager.gameOver && !MenuManager.askWiped && !MenuManager.wiped) {
            clearDataPanel.SetActive(true);
            accelButton.gameObject.SetActive(false);
        }
        else if (HudManager.gameOver && MenuManager.askWiped && !MenuManager.wiped) {
            clearDataPanel.SetActive(false);
            accelButton.gameObject.SetActive(false);
        }
        else if (HudManager.gameOver && MenuManager.wiped) {
            clearDataPanel.SetActive(false);
            accelButton.gameObject.SetActive(false);
        }
        else {
            clearDataPanel.SetActive(false);
            accelButton.gameObject.SetActive(true);
        }
    }
}
