/*
 * Checks pure rules without driving a scene: easing curves, coin targets and quest order. These
 * rules are read from static classes and the shared `Save` instance. Test parallelization is
 * turned off for the whole assembly, so tests that set this shared static state run one after
 * another.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests : GameTest
{
	[Fact]
	public void EasingCurvesByNumberAndName()
	{
		// At t 5 of duration 10, from 0 with change 10: linear gives 5, quadratic-in 2.5,
		// quadratic-out 7.5 and sine-in-out 5. Bounce-out at t = d reaches start plus change,
		// which is 13. NONE returns the start value, 3.
		Assert.Equal(5, Easing.ease(Easing.LINEAR, 5, 0, 10, 10), 6);
		Assert.Equal(2.5, Easing.ease(Easing.QUADRATIC_IN, 5, 0, 10, 10), 6);
		Assert.Equal(7.5, Easing.ease(Easing.QUADRATIC_OUT, 5, 0, 10, 10), 6);
		Assert.Equal(5, Easing.ease(Easing.SINE_IN_OUT, 5, 0, 10, 10), 6);
		Assert.Equal(13, Easing.ease(Easing.BOUNCE_OUT, 10, 3, 10, 10), 6);
		Assert.Equal(3, Easing.ease(Easing.NONE, 4, 3, 10, 10), 6);
		Assert.Equal(Easing.CIRCLE_IN_OUT, Easing.getByString("CIRCLE_IN_OUT"));
		// Unknown names and unknown numbers both fall back to LINEAR.
		Assert.Equal(Easing.LINEAR, Easing.getByString("NO_SUCH_CURVE"));
		Assert.Equal("ELASTIC_OUT", Easing.getByInt(Easing.ELASTIC_OUT));
		Assert.Equal("LINEAR", Easing.getByInt(99));
	}

	[Fact]
	public void CoinTargetsFollowTheTotal()
	{
		Assert.Equal(ProgressManager.TARGET_1, ProgressManager.GetNextCoinTarget(0));
		// A total exactly at `TARGET_1` already counts as reached, so the next target is
		// `TARGET_2`. After `TARGET_5` comes `TARGET_NONE`, and its previous target is `TARGET_5`.
		Assert.Equal(ProgressManager.TARGET_2, ProgressManager.GetNextCoinTarget(ProgressManager.TARGET_1));
		Assert.Equal(ProgressManager.TARGET_NONE, ProgressManager.GetNextCoinTarget(ProgressManager.TARGET_5));
		Assert.Equal(0, ProgressManager.MakePreviousCoinTarget(ProgressManager.TARGET_1));
		Assert.Equal(ProgressManager.TARGET_3, ProgressManager.MakePreviousCoinTarget(ProgressManager.TARGET_4));
		Assert.Equal(ProgressManager.TARGET_5, ProgressManager.MakePreviousCoinTarget(ProgressManager.TARGET_NONE));
		// Two targets lie from `TARGET_1` to `TARGET_3`, and none lie below `TARGET_1`.
		// `GetBoundary` gives 4 for `TARGET_4`.
		Assert.Equal(2, ProgressManager.CountTargetsBetween(ProgressManager.TARGET_1, ProgressManager.TARGET_3));
		Assert.Equal(0, ProgressManager.CountTargetsBetween(0, ProgressManager.TARGET_1 - 1));
		Assert.Equal(4, ProgressManager.GetBoundary(ProgressManager.TARGET_4));

		// The overloads without arguments read the saved total. At `TARGET_2` + 1 they give
		// `TARGET_3` as next and `TARGET_2` as previous.
		Save.getInstance().setTotalCoins(ProgressManager.TARGET_2 + 1);
		Assert.Equal(ProgressManager.TARGET_3, ProgressManager.GetNextCoinTarget());
		Assert.Equal(ProgressManager.TARGET_2, ProgressManager.GetPreviousCoinTarget());
	}

	[Fact]
	public void CurrentQuestIsTheFirstOneNotCompleted()
	{
		Save save = Save.getInstance();
		QuestManager.getInstance().Reset();
		Assert.Equal("Stan", QuestManager.currentQuest.questSetter);
		Assert.True(QuestManager.activeQuest);

		save.setQuestCompleted(0, 0);
		// Completing quest (0, 0) makes Sonia's quest current once `UpdateRec` runs.
		QuestManager.UpdateRec();
		Assert.Equal("Sonia", QuestManager.currentQuest.questSetter);

		for (int setter = 0; setter < Save.QUEST_SETTERS; setter++)
			for (int quest = 0; quest < Save.QUESTS_EACH; quest++)
				save.setQuestCompleted(setter, quest);
		Assert.True(save.areAllCharactersQuestsCompleted(4));
		QuestManager.getInstance().Reset();
		// With every quest done, `Reset` leaves a quest with no setter and no target, and marks no
		// quest as active.
		Assert.Null(QuestManager.currentQuest.questSetter);
		Assert.Null(QuestManager.currentQuest.targetObj);
		Assert.False(QuestManager.activeQuest);
	}
}
