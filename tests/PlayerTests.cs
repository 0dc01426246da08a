/*
 * Runs a single ride and places tagged items at the player's position to trigger pickups, quests,
 * crashes and ramps. It also checks steering in each control mode, distance and difficulty, the
 * end-screen cashometer and pausing. Each test starts with `StartRun` and reads the player's
 * position through `PlayerAt`. Static fields such as `HudManager.coinAmount`,
 * `Player.oneButtonMode` and `FingerPress.modeToggle` are set directly to force a state.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	static Vector3 PlayerAt() { return Position("Player"); }

	// an item of a wave, just where the player rides
	static GameObject Put(string tag, float scale = 1)
	{
		// The item gets a box collider and stands where the player is, so it touches the player on
		// the next wait.
		GameObject item = new GameObject("Test " + tag);
		item.tag = tag;
		item.AddComponent<tk2dSprite>().scale = new Vector3(scale, scale, scale);
		item.AddComponent<BoxCollider>();
		item.transform.position = PlayerAt();
		return item;
	}

	[Fact]
	public void DistanceGrowsOnceInPositionAndDifficultyRisesWithASpeedTween()
	{
		StartRun();
		Assert.True(Player.inPosition);
		Assert.Equal(0, PlayerAt().x);
		int before = HudManager.distance;
		Do("wait 1");
		// Distance grows by about 8 in one second. Setting `distancef` to 199 crosses into
		// difficulty 2 with a spawn distance of 64. The speed then eases up to 24 over about five
		// seconds.
		Assert.InRange(HudManager.distance - before, 7, 9);
		HudManager.distancef = 199;
		Do("wait 0.5");
		Assert.Equal(2, HudManager.difficulty);
		Assert.Equal(64, EnvironmentManager.spawnDistance);
		Do("wait 5");
		Assert.Equal(24, HudManager.gameSpeed, 1);
		// A distance of 2401 gives difficulty 6 and a speed that settles at 32.
		HudManager.distancef = 2401;
		Do("wait 5.1");
		Assert.Equal(6, HudManager.difficulty);
		Assert.Equal(32, HudManager.gameSpeed, 1);
	}

	[Fact]
	public void TouchesInModesAAndBOneTouchAndTiltSteerBetweenTheCurbs()
	{
		Save.getInstance().setGodMode(true);
		StartRun();
		float z = PlayerAt().z;
		// A touch at x 100 lowers the player's z and a touch at x 800 raises it. God mode keeps a
		// stray item from ending the run.
		Do("touch 100,300", "wait 0.2");
		Assert.True(PlayerAt().z < z);
		z = PlayerAt().z;
		Do("touch 800,100", "wait 0.2");
		Assert.True(PlayerAt().z > z);
		Vector3 onScreen = Camera.main.WorldToScreenPoint(PlayerAt());
		// A touch on the player's own screen point, followed by touches on both sides at once,
		// leaves z unchanged.
		Do("touch " + (int)onScreen.x + "," + (int)onScreen.y, "wait 0.02");
		z = PlayerAt().z;
		Do("wait 0.2", "touch 100,300 800,100", "wait 0.2");
		Assert.Equal(z, PlayerAt().z);

		FingerPress.modeToggle = true;
		// In the other mode, holding x 100 for 3 seconds stops the player exactly at `curbL`.
		// Touching both sides, then releasing, holds the position.
		Do("touch 100,600", "wait 3");
		Assert.Equal(GenerationManager.curbL, PlayerAt().z);
		Do("touch 900,600", "wait 0.2");
		Assert.True(PlayerAt().z > GenerationManager.curbL);
		Do("touch 100,600 900,600", "wait 0.02");
		z = PlayerAt().z;
		Do("wait 0.2", "release");
		Assert.Equal(z, PlayerAt().z);

		// In one-button mode the player drifts toward larger z while nothing is touched, and a
		// touch sends it toward smaller z.
		Player.oneButtonMode = true;
		Do("wait 0.2");
		Assert.True(PlayerAt().z > z);
		z = PlayerAt().z;
		Do("touch 900,600", "wait 0.2");
		Assert.True(PlayerAt().z < z);
		Player.oneButtonMode = false;

		Player.accelerometer = true;
		z = PlayerAt().z;
		Do("release", "tilt 0 0.5 0", "wait 0.2");
		// Tilt 0.5 times a factor of 15 for 0.2 seconds moves z down by 1.5, checked to one
		// decimal.
		Assert.Equal(z - 0.5f * 15 * 0.2f, PlayerAt().z, 1);
	}

	[Fact]
	public void CoinsRaiseTheCountWithAPulseAndALevelUpEffectAtEachDoublingTarget()
	{
		StartRun();
		// Counts the pooled shadows first, so the test can show that the coin's shadow goes back
		// to the pool when the coin is taken.
		int pooled = Named("Shadows").transform.childCount;
		GameObject coin = Put("Coin", 0.04f);
		Shadow.addShadowToObject(coin);
		Do("wait 0.1");
		Assert.Equal(1, HudManager.coinAmount);
		Assert.True(Logged("[sound] AE_Coin"));
		Assert.Equal("1", TextOf("Coins Text"));
		// The counter is pulsing, so its scale is caught between 0.125 and 0.15.
		Assert.InRange(Named("Coin Counter").transform.localScale.x, 0.125f, 0.15f);
		Assert.Equal(pooled, Named("Shadows").transform.childCount);
		Assert.Null(GameObject.Find("Test Coin"));
		// A coin scaled 0.06 is worth 5, taking the count from 1 to 6, and plays the big-coin
		// sound.
		Put("Coin", 0.06f);
		Do("wait 0.1");
		Assert.Equal(6, HudManager.coinAmount);
		Assert.True(Logged("[sound] AE_BigCoin"));

		// Reaching 100 coins sets the next level-up target to 200 and spawns a level-up effect.
		HudManager.coinAmount = 100;
		Do("wait 0.1");
		Assert.Equal("100", TextOf("Coins Text"));
		Assert.Equal(200, HudManager.numOfCoinsToMoveUp);
		Assert.NotNull(GameObject.Find("Level Up Effect(Clone)"));
	}

	[Fact]
	public void CompletingAQuestIsSavedAndAnnouncedUntilItsTap()
	{
		StartRun();
		Put("Special");
		Do("wait 0.1");
		Put("Special");
		Do("wait 0.1");
		Assert.Equal("2 / 3", TextOf("Quest Text"));
		Assert.True(Logged("[sound] AE_Special"));
		Put("Special");
		// The third special completes quest (0, 0). The current quest moves to Sonia's at "0 / 3",
		// and generation stops while the notice sits at y 320. Tapping the notice slides it to y
		// 770 and resumes generation.
		Do("wait 1.1");
		Assert.True(Save.getInstance().isQuestCompleted(0, 0));
		Assert.Equal("Sonia", QuestManager.currentQuest.questSetter);
		Assert.Equal("0 / 3", TextOf("Quest Text"));
		Assert.False(GenerationManager.generationToggle);
		Assert.Equal(320, Position("Quest Notification").y, 0);
		Do("click Quest Notification", "wait 1.1");
		Assert.True(GenerationManager.generationToggle);
		Assert.Equal(770, Position("Quest Notification").y, 0);
		PlayerPrefs.Reload();
		Assert.True(Save.getInstance().isQuestCompleted(0, 0));
	}

	[Fact]
	public void HittingAnObstacleEndsTheRunWithASoundAndASpeechBubble()
	{
		StartRun();
		Put("Bollard");
		Do("wait 0.05");
		Assert.True(HudManager.gameOver);
		Assert.True(Logged("[sound] AE_Bollard"));
		// The speech text is one of four random lines, so any of them is accepted.
		Assert.Contains(TextOf("Speech Text"), new[] { "OI!", "AY!", "NO!", ":(" });
		float z = PlayerAt().z;
		// After the crash, touches no longer steer. Within 2.1 seconds the bubble is removed and
		// the end box replaces the pause button.
		Do("touch 100,300", "wait 2.1", "release");
		Assert.Equal(z, PlayerAt().z);
		Assert.Null(GameObject.Find("Speech Bubble(Clone)"));
		Assert.True(Active("End Box"));
		Assert.False(Active("Pause Button"));
	}

	[Fact]
	public void GodModeAndRampsRideThroughObstacles()
	{
		StartRun();
		// A ramp lifts the player above y 2, so an obstacle met in the air does not end the run.
		// One second later the player is back at y 1.
		Put("Ramp");
		Do("wait 0.05");
		Assert.True(Logged("[sound] AE_Jump"));
		Put("General Obstacle");
		Do("wait 0.3");
		Assert.False(HudManager.gameOver);
		Assert.True(PlayerAt().y > 2);
		Do("wait 1");
		Assert.Equal(1, PlayerAt().y);

		// In god mode an obstacle still plays the crash sound, but the run goes on.
		HudManager.godMode = true;
		Put("General Obstacle");
		Do("wait 0.1");
		Assert.True(Logged("[sound] AE_Crashed"));
		Assert.False(HudManager.gameOver);
	}

	[Fact]
	public void EndScreenFillsTheCashometerAndTheTotalsHoldAtTheNextStart()
	{
		// A stored total of `TARGET_1` - 10 with 19 coins this game shows "Total coins: 90" at
		// first. That holds only when `TARGET_1` is 100. The saved total becomes 109, which passes
		// `TARGET_1`, so the farm moves from progress 0 to 1 as the cashometer fills.
		Save.getInstance().setTotalCoins(ProgressManager.TARGET_1 - 10);
		StartRun();
		HudManager.coinAmount = 19;
		Do("wait 0.1");
		Put("General Obstacle");
		Do("wait 2.2");
		Assert.Equal("This game: 19 coins\nTotal coins: 90 coins", TextOf("End Text"));
		Assert.Equal(109, Save.getInstance().getTotalCoins());
		Assert.Equal("farm_progress_0", SpriteOf("End Farm"));
		Do("wait 2.5");
		Assert.Equal("farm_progress_1", SpriteOf("End Farm"));
		Assert.True(Logged("[sound] AE_CashEnd"));
		Assert.Equal(2, Engine.objects.FindAll(go => go.name == "Level Up Effect(Clone)" && go.layer == LayerMask.NameToLayer("Menu")).Count);
		Assert.True(HudManager.isCashometerDone());
		Assert.StartsWith("This game: 19 coins\nTotal coins: 109", TextOf("End Text"));

		// After a restart, the rewards screen reads the saved 109 and shows the same farm stage.
		Restart("roller");
		Do("wait 0.5", "click rewards", "wait 0.1");
		Assert.Equal("Total coins: 109 coins", TextOf("Text"));
		Assert.Equal("farm_progress_1", SpriteOf("Farm"));
	}

	[Fact]
	public void ThePauseButtonPausesAndContinues()
	{
		StartRun();
		Do("click Pause Button", "wait 0.05");
		Assert.True(UIControl.paused);
		// The click has to leave `pauseDown` cleared. While paused, a held touch does not move the
		// player.
		Assert.False(UIControl.pauseDown);
		Assert.True(Active("Pause Menu"));
		float z = PlayerAt().z;
		Do("touch 100,300", "wait 0.5", "release");
		Assert.Equal(z, PlayerAt().z);
		Do("click Pause Button", "wait 0.05");
		Assert.False(UIControl.paused);
		// Continuing restores the starting speed, not the speed the run had reached before the
		// pause.
		Assert.Equal(HudManager.gameSpeedStart, HudManager.gameSpeed);
	}

	[Fact]
	public void SquirrelsRunToACurbAndTyresRollAfterTheirDelay()
	{
		StartRun();
		Do("key S", "key T", "wait 0.05");
		Squirrel squirrel = Named("Squirrel(Clone)").GetComponent<Squirrel>();
		float z = squirrel.transform.position.z;
		float x = Position("Tyre(Clone)").x;
		// With a delay of 1 second, the tyre has moved 10 to the left after 0.5 seconds. One
		// second later it has covered 35 to 36.
		Do("send Tyre(Clone) setDelayDuration 1", "wait 0.5");
		Assert.Equal(x - 10, Position("Tyre(Clone)").x, 0);
		Do("wait 1");
		Assert.InRange(x - Position("Tyre(Clone)").x, 35, 36);
		float moved = squirrel.transform.position.z - z;
		// The squirrel moves toward `runSideEndZ`. It covers the whole gap, or 6 if the gap is
		// larger.
		Assert.Equal(System.Math.Sign(squirrel.runSideEndZ - z), System.Math.Sign(moved));
		Assert.Equal(System.Math.Min(6, System.Math.Abs(squirrel.runSideEndZ - z)), System.Math.Abs(moved), 0);
	}
}
