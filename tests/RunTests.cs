/*
 * Checks how a run starts and how waves, zones, scrolling, the end screen and pause behave. `Do`
 * steps wait and send keys, and test keys spawn single objects. `All` finds active objects by
 * exact name among every object `Engine.objects` holds. `ShadowsStandUnderTheirItemsOnTheRoad` is
 * shared by the wave tests to check shadow placement.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	static List<GameObject> All(string name) { return Engine.objects.FindAll(go => go.name == name && go.activeInHierarchy); }

	[Fact]
	public void ChoosingACharacterStartsARun()
	{
		// Choosing "lulu" sets the player's name and sprite and starts the looping bike and
		// in-game sounds. It also switches from the menu rig to the HUD camera.
		StartRun("lulu");
		Assert.Equal("Lulu", HudManager.playerName);
		Assert.Equal("Lulu", SpriteOf("Player"));
		Assert.True(Logged("[sound] AE_Bike (looping)"));
		Assert.True(Logged("[sound] InGame (looping)"));
		Assert.False(HudManager.gameOver);
		Assert.Equal(0, HudManager.coinAmount);
		Assert.Equal(HudManager.gameSpeedStart, HudManager.gameSpeed);
		Assert.True(GenerationManager.generationToggle);
		Assert.True(Named("HUD Camera").GetComponent<Camera>().enabled);
		Assert.False(Active("Menu Rig"));
	}

	[Fact]
	public void WavesArePlacedScaledAndDressed()
	{
		StartRun();
		Do("wait 0.1");
		GameObject wave = GameObject.FindGameObjectsWithTag("LevelWave")[0];
		// Each coin in the first wave bobs, carries a shadow and a 2×2×2 collider, and sits within
		// the road's horizontal range.
		Transform coin = wave.transform.FindChild("Coin");
		Assert.NotNull(coin.GetComponent<ObjectBobbler>());
		Assert.NotNull(coin.GetComponentInChildren<Shadow>());
		Assert.Equal(new Vector3(2, 2, 2), coin.GetComponent<BoxCollider>().size);
		Assert.InRange(coin.position.z, GenerationManager.horizontalMin, GenerationManager.horizontalMax);
		Transform special = wave.transform.FindChild("Special");
		// The special shows the current quest's target sprite at scale 0.6.
		Assert.Equal(QuestManager.currentQuest.targetObj, special.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Equal(0.6f, special.GetComponent<tk2dSprite>().scale.x, 3);
		string obstacle = wave.transform.FindChild("Static Obstacle").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
		Assert.Contains(obstacle, new[] { "cone2", "bin1" });
		ShadowsStandUnderTheirItemsOnTheRoad(wave.transform);

		// Forcing the rainbow zone brings a bonus wave, whose ramp sits at local y 0.25.
		EnvironmentManager.zone = "rainbow";
		Do("wait 0.5");
		Transform bonus = Engine.objects.Find(go => go.name.StartsWith("Bonus")).transform;
		ShadowsStandUnderTheirItemsOnTheRoad(bonus);
		Assert.Equal(0.25f, bonus.FindChild("Ramp").localPosition.y, 3);
		EnvironmentManager.zone = "street";

		// Keys O, T, S and C each spawn exactly one fence, tyre, squirrel or manhole. The squirrel
		// is sent toward one of the two curbs.
		Do("key O", "wait 0.1", "key T", "wait 0.1", "key S", "wait 0.1", "key C", "wait 0.1");
		foreach (string name in new[] { "Fence(Clone)", "Tyre(Clone)", "Squirrel(Clone)", "Manhole(Clone)" })
			Assert.Single(All(name));
		Assert.Contains(All("Squirrel(Clone)")[0].GetComponent<Squirrel>().runSideEndZ, new[] { GenerationManager.curbL, GenerationManager.curbR });
	}

	[Fact]
	public void ABonusWaveOutsideTheRainbowZoneIsPlacedAsTheNextWave()
	{
		// Set before the run starts, so the first wave placed is already a bonus wave.
		GenerationManager.nextWaveIsBonus = true;
		StartRun();
		Do("wait 0.1");
		GameObject wave = GameObject.FindGameObjectsWithTag("LevelWave")[0];
		Assert.StartsWith("Bonus", wave.name);
		ShadowsStandUnderTheirItemsOnTheRoad(wave.transform);
	}

	/// <summary>
	/// Items whose z lies off the road are skipped. Each other shadow must share its item's z to
	/// three decimals, and more than three items must be checked.
	/// </summary>
	static void ShadowsStandUnderTheirItemsOnTheRoad(Transform wave)
	{
		int onRoad = 0;
		foreach (Shadow shadow in wave.GetComponentsInChildren<Shadow>())
		{
			float z = shadow.transform.parent.position.z;
			if (z < GenerationManager.horizontalMin || z > GenerationManager.horizontalMax) continue;
			Assert.Equal(z, shadow.transform.position.z, 3);
			onRoad++;
		}
		Assert.True(onRoad > 3);
	}

	[Fact]
	public void SpecialsTurnIntoCoinsWhenNoQuestIsLeft()
	{
		// With all 25 quests done, no specials remain, the quest text is empty and the first wave
		// holds 7 coins.
		for (int setter = 0; setter < 5; setter++)
			for (int quest = 0; quest < 5; quest++) Save.getInstance().setQuestCompleted(setter, quest);
		StartRun();
		Do("wait 0.1");
		Assert.Equal(0, Count("Special"));
		Assert.Equal(string.Empty, TextOf("Quest Text"));
		Assert.Equal(7, Count("Coin"));
	}

	[Fact]
	public void EveryThirtySecondsAZoneIsChosenAnnouncedAndTheRoadReskinned()
	{
		Save.getInstance().setGodMode(true);
		StartRun();
		// After 30.1 seconds a zone has been picked from street, park or industrial and is shown
		// by the zone note. The note rises above y -150 within 2 seconds, and 3 seconds later a
		// road carries that zone's sprite.
		Do("wait 30.1");
		Assert.NotEmpty(All("Roadside Object(Clone)"));
		string zone = EnvironmentManager.zone;
		Assert.Contains(zone, new[] { "street", "park", "industrial" });
		Assert.Equal(zone, SpriteOf("Zone Note"));
		Do("wait 2");
		Assert.True(Position("Zone Note").y > -150);
		Do("wait 3");
		Assert.Contains(All("Road"), road => road.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name == "road_" + zone);

		// Forcing the park zone dresses walls with park sprites and blank building sides, and
		// spawns park objects. Rainbow adds particles and a bonus wave.
		EnvironmentManager.zone = "park";
		Do("wait 4");
		Assert.Contains(All("Wall Surface"), wall => wall.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name.StartsWith("park"));
		Assert.Contains(All("Building Side"), side => side.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name == "wall_blank");
		Assert.NotEmpty(All("Park Object(Clone)"));
		EnvironmentManager.zone = "rainbow";
		Do("wait 1.6");
		Assert.True(Active("Rainbow Particles"));
		Assert.Contains(GameObject.FindGameObjectsWithTag("LevelWave"), w => w.name.StartsWith("Bonus"));
	}

	[Fact]
	public void ObjectsScrollWithGameSpeedAndAreDestroyedOffScreenWithTheirShadowsRecycled()
	{
		StartRun();
		int pooled = Named("Shadows").transform.childCount;
		Do("key O", "wait 0.1");
		GameObject fence = All("Fence(Clone)")[0];
		Do("send Fence(Clone) SetButtonAlpha 0.5");
		// Spawning the fence takes one shadow out of the pool, which leaves one fewer child under
		// "Shadows".
		Assert.Equal(new Color(1, 1, 1, 0.5f), fence.GetComponent<tk2dSprite>().color);
		Assert.Equal(pooled - 1, Named("Shadows").transform.childCount);
		float x = fence.transform.position.x;
		Do("wait 1");
		// In one second the fence moves left by `gameSpeed`, checked to a whole number.
		Assert.Equal(x - HudManager.gameSpeed, fence.transform.position.x, 0);
		Do("wait 4");
		// Four seconds later the fence is gone, its shadow is back in the pool, and one level wave
		// remains.
		Assert.Empty(All("Fence(Clone)"));
		Assert.Equal(pooled, Named("Shadows").transform.childCount);
		Assert.Equal(1, Count("LevelWave"));
	}

	[Fact]
	public void EndScreenButtonsWaitForTheCashometerThenPlayAgainOrGoToTheMenu()
	{
		StartRun();
		HudManager.coinAmount = 40;
		Do("wait 0.1", "send HUD TogglePause", "click quit", "wait 0.1");
		// Quitting from pause reports the 40 coins raised and shows the end box.
		Assert.StartsWith("Well done Billy! \nYou raised 40 coins", TextOf("Quit Text"));
		Assert.True(Active("End Box"));
		// Too early, "playagain" logs that buttons can't be clicked. After 2.2 seconds it logs
		// that the cashometer is not finished. After 1.5 more seconds "menu" moves the camera to
		// (0, 1000).
		Do("click playagain");
		Assert.True(Logged("Can't click buttons."));
		Do("wait 2.2", "click playagain");
		Assert.True(Logged("Cashometer not finished."));
		Do("wait 1.5", "click menu", "wait 2.1");
		Assert.Equal(new Vector3(0, 1000, -10), Position("Menu Camera"));
		Do("wait 1", "click go", "wait 2.1", "click bo", "wait 3.1");
		Assert.False(HudManager.gameOver);
		// A second quit followed by "playagain" starts a new run and hides the menu rig. The end
		// box moves back below y 1600.
		Do("send HUD TogglePause", "click quit", "wait 2.5", "click playagain", "wait 3.1");
		Assert.False(HudManager.gameOver);
		Assert.False(Active("Menu Rig"));
		Assert.True(Position("End Box").y < 1600);
	}

	[Fact]
	public void PauseContinueAndOptionsFromPause()
	{
		StartRun();
		Do("send HUD TogglePause");
		Assert.True(UIControl.paused);
		// Pausing sets the speed to 0, and continuing restores the starting speed.
		Assert.Equal(0, HudManager.gameSpeed);
		Assert.True(Active("Pause Menu"));
		Do("click continue");
		Assert.False(UIControl.paused);
		Assert.Equal(HudManager.gameSpeedStart, HudManager.gameSpeed);

		// The pause options share the menu's options point at (400, 1000), with the accelerometer
		// toggle showing there. "back3" leads back to the pause menu rather than to the menu rig.
		Do("send HUD TogglePause", "click pauseoptions", "wait 2.1");
		Assert.Equal(new Vector3(400, 1000, -10), Position("Menu Camera"));
		Assert.True(Active("accel"));
		Do("click accel");
		Assert.True(Player.accelerometer);
		Do("click back3", "wait 2.7");
		Assert.False(Active("Menu Rig"));
		Assert.True(Active("Pause Menu"));
		Do("click continue");
		Assert.True(GenerationManager.generationToggle);
	}
}
