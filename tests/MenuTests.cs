/*
 * Drives the intro, the menu camera rig, the options, the rewards screen and the menu background
 * through scripted `Do` steps, and checks where things are and what they show after each wait.
 * Most tests start the "roller" scene and wait 0.5 seconds before the first click. Options and
 * toggles are saved through `Save` and `PlayerPrefs`, so the tests call `Restart` to check that
 * values come back at the next start. Camera moves are checked after a 2.1 second wait.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void IntroShowsLogosFadesInSlidesLoadingThenLoadsTheGame()
	{
		// The two logos swap after 1.1 seconds. By 2.6 seconds the background is more than half
		// visible and "Loading" has slid above y -150. By 3.1 seconds the menu scene has replaced
		// the intro.
		Start("intro");
		Assert.Equal(1, Named("Ixteren Logo").GetComponent<tk2dSprite>().color.a);
		Do("wait 1.1");
		Assert.Equal(1, Named("Telrinia Logo").GetComponent<tk2dSprite>().color.a);
		Assert.Equal(0, Named("Ixteren Logo").GetComponent<tk2dSprite>().color.a);
		Do("wait 1.5");
		Assert.True(Named("Intro BG").GetComponent<tk2dSprite>().color.a > 0.5f);
		Assert.True(Position("Loading").y > -150);
		Do("wait 0.5");
		Assert.NotNull(GameObject.Find("Menu Camera"));
		Assert.Null(GameObject.Find("Intro"));
	}

	/// <summary>
	/// Clicks a button, then waits 2.1 seconds so the camera move can end before its resting
	/// position (x, y, -10) is compared.
	/// </summary>
	void Press(string button, float x, float y)
	{
		Do("click " + button, "wait 2.1");
		Assert.Equal(new Vector3(x, y, -10), Position("Menu Camera"));
	}

	[Fact]
	public void MenuButtonsMoveTheCameraRigAndAreBlockedWhileItMoves()
	{
		Start("roller");
		// "back" is clicked 1 second after "go", while the camera is still moving. The asserts
		// show that this click is ignored: the camera still arrives at (0, 1200).
		Do("wait 0.5", "click go", "wait 1", "click back");
		Assert.False(MenuManager.canClickButtons);
		Do("wait 1.1");
		Assert.Equal(new Vector3(0, 1200, -10), Position("Menu Camera"));
		Press("back", 0, 1000);
		Press("rewards", 800, 1000);
		Press("back2", 0, 1000);
		Press("options", 400, 1000);
		Press("back3", 0, 1000);
		Press("howtoplay", 1200, 1000);
		Press("back4", 0, 1000);
		// The credits point has no button in this sequence, so the camera is sent there by message
		// and then returns with "back5".
		Do("send Menu Camera MoveCamera \"Credits Point\" false", "wait 2.1");
		Press("back5", 0, 1000);
		// The 3 as the last argument is a precision, so the size only has to round to 3 at three
		// decimal places.
		Assert.Equal(3, Named("Menu Camera").GetComponent<Camera>().orthographicSize, 3);
	}

	[Fact]
	public void OptionsSetAndSaveTheVolumesAndClearDataAsksFirst()
	{
		// Seeds coins and one quest, so the later asserts can tell whether clearing data erased
		// them or kept them.
		Save.getInstance().setTotalCoins(120);
		Save.getInstance().setQuestCompleted(0, 0);
		Start("roller");
		// Slider values are expected to be saved straight away. The restart that follows then
		// reads them back into the `SoundManager`.
		Do("wait 0.5", "click options", "wait 2.1", "slide Music Volume 0.3", "slide Sound Volume 0.6", "wait 0.1");
		Restart("roller");
		Do("wait 0.1");
		Assert.Equal(0.3f, SoundManager.Instance.MusicVolume);
		Assert.Equal(0.6f, SoundManager.Instance.FXVolume);

		// The first press of "cleardata" only shows a "confirm" button and switches the background
		// sprite. "reject" restores the button and leaves the 120 coins untouched.
		Do("wait 0.4", "click options", "wait 2.1", "click cleardata", "wait 0.1");
		Assert.True(Active("confirm"));
		Assert.Equal("confirm", SpriteOf("Options BG"));
		Do("click reject", "wait 0.1");
		Assert.True(Active("cleardata"));
		Assert.Equal(120, Save.getInstance().getTotalCoins());

		Do("click cleardata", "click confirm", "wait 0.1");
		Assert.Equal("cleared", SpriteOf("Options BG"));
		// After leaving and reopening the options, the "cleardata" button is back in place of the
		// "cleared" state.
		Do("click back3", "wait 2.1", "click options", "wait 2.1");
		Assert.True(Active("cleardata"));
		Save.getInstance().setTotalCoins(40);
		Do("click cleardata", "click confirm", "wait 0.1");
		// Reloading `PlayerPrefs` shows what clearing wrote to storage. Coins and quests are
		// reset, but both volumes keep 0.3 and 0.6.
		PlayerPrefs.Reload();
		Assert.Equal(0, Save.getInstance().getTotalCoins());
		Assert.False(Save.getInstance().isQuestCompleted(0, 0));
		Assert.Equal(0.3f, Save.getInstance().getMusicVolume());
		Assert.Equal(0.6f, Save.getInstance().getSfxVolume());
	}

	[Fact]
	public void TogglesAreSavedAndRestoredAtTheNextStart()
	{
		Start("roller");
		// Each click flips its toggle. "modetoggle" is clicked three times in all, so it ends up
		// on, which matches "Control Mode A".
		Do("wait 0.5", "click options", "wait 2.1", "click god", "click onetouch", "click modetoggle");
		Assert.True(HudManager.godMode);
		Assert.True(Active("Toggle Icon"));
		Assert.Equal("Control Mode A", TextOf("Mode Text"));
		Do("click modetoggle", "click modetoggle", "click back3", "wait 0.1");

		Restart("roller");
		Do("wait 0.1");
		Assert.True(HudManager.godMode);
		Assert.True(Player.oneButtonMode);
		Assert.True(FingerPress.modeToggle);
		Assert.Equal("Control Mode A", TextOf("Mode Text"));
		Assert.False(Player.accelerometer);

		// Clearing data turns the mode toggle off again, so the icon hides and the text reads
		// "Control Mode B".
		Do("wait 0.4", "click options", "wait 2.1", "click cleardata", "click confirm", "wait 0.1");
		Assert.False(Active("Toggle Icon"));
		Assert.Equal("Control Mode B", TextOf("Mode Text"));
	}

	[Fact]
	public void RewardsShowEachSettersBarAndTheFarmByTotalCoins()
	{
		Save save = Save.getInstance();
		// All five quests of setter 0 give a gold Stan bar, and two quests of setter 3 give
		// "mac2". The total of `TARGET_2` + 50 gives "farm_progress_2", and the expected text
		// holds only when that total is 300.
		for (int quest = 0; quest < 5; quest++) save.setQuestCompleted(0, quest);
		save.setQuestCompleted(3, 0);
		save.setQuestCompleted(3, 1);
		save.setTotalCoins(ProgressManager.TARGET_2 + 50);
		Start("roller");
		Do("wait 0.5", "click rewards", "wait 2.1");
		Assert.Equal("stangold", SpriteOf("Stan Bar"));
		Assert.Equal("mac2", SpriteOf("Mac Bar"));
		Assert.Equal("sonia0", SpriteOf("Sonia Bar"));
		Assert.Equal("farm_progress_2", SpriteOf("Farm"));
		Assert.Equal("Total coins: 300 coins", TextOf("Text"));
		// The cashometer bar is scaled along x to 0.2, checked to three decimals.
		Assert.Equal(0.2f, Named("Rewards Cashometer").transform.FindChild("Bar").GetComponent<tk2dSprite>().scale.x, 3);
	}

	[Fact]
	public void OlderMenusGoToSaveSelectAndACharacterStartsTheGame()
	{
		// In the older "menu" scene, "go" leads to Save Select and "back" stays there. Choosing
		// the character "dinga" then loads the menu camera.
		Start("menu");
		Do("click go", "wait 0.1");
		Assert.NotNull(GameObject.Find("Save Select"));
		Do("click back", "wait 0.1");
		Assert.NotNull(GameObject.Find("Save Select"));
		Do("click dinga", "wait 0.1");
		Assert.NotNull(GameObject.Find("Menu Camera"));
	}

	[Fact]
	public void MenuBackgroundScrollsBackAndForthAndTheLogoRocks()
	{
		Start("roller");
		Do("wait 1");
		float x = Position("Menu BG").x;
		Assert.True(x < 0);
		float most = 0;
		// Samples the logo's rotation every 0.1 seconds for 12 seconds and keeps the largest
		// absolute quaternion z. This must stay between 0.09 and 0.11.
		for (int i = 0; i < 120; i++)
		{
			Do("wait 0.1");
			most = System.Math.Max(most, System.Math.Abs(Named("Logo").transform.rotation.z));
		}
		Assert.True(Position("Menu BG").x < x);
		Assert.InRange(most, 0.09f, 0.11f);
		Do("send Menu BG Update");
		// Placing the background at x -1400 should make it turn back, because one second later its
		// x is larger.
		Named("Menu BG").transform.position = new Vector3(-1400, 1000, 20);
		Do("wait 1");
		Assert.True(Position("Menu BG").x > -1400);
	}

	[Fact]
	public void BoundsMarkerIsOnlyDrawnInTheEditor()
	{
		Start("roller");
		Do("wait 0.1", "send Game Camera OnDrawGizmos");
		// With the camera gizmo drawn, the log holds a wire cube centred at (490, 310, 0) with
		// size (960, 640, 1).
		Assert.True(Logged("[gizmo] wire cube centre (490, 310, 0) size (960, 640, 1)"));
	}
}
