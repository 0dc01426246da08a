/*
 * Drives the generators scene through "send" commands to the generator objects, counting the
 * children each sequence pattern adds under Power Ups. It also checks AIEntity's changeState with
 * a BaseState that counts its callbacks.
 */
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
	int Spawned() { return Named("Power Ups").transform.childCount; }

	/// <summary>
	/// Counts only the direct children of Power Ups before and after the send, so a pattern that
	/// parents its objects elsewhere, or anything despawned in between, skews the difference.
	/// </summary>
	void Pattern(string call, int objects)
	{
		int before = Spawned();
		Do("send Sequence Generator " + call);
		Assert.Equal(objects, Spawned() - before);
	}

	[Fact]
	public void GeneratorsSpawnCoinsObjectsAndSequencePatterns()
	{
		Start("generators");
		Do("wait 10");
		Assert.True(Named("Coins").transform.childCount > 0);
		Do("send Wildcard Generator SpawnGoody 50,1,0", "send Wildcard Generator SpawnBaddy 50,1,2", "send Wildcard Generator SpawnRoadSide 50,1,0");
		Assert.Contains(SpriteOf("Good Object(Clone)"), new[] { "noola", "myrtle", "sonianerves", "meenameander" });
		Assert.Contains(SpriteOf("Bad Object(Clone)"), new[] { "councilorcowdrey", "mussutussimus", "stan", "mac" });
		Assert.Equal(6.5f, Position("Roadside Object(Clone)").z);
		Assert.Equal(Named("Bad Objects").transform, Named("Bad Object(Clone)").transform.parent);

		Pattern("GenerateSlalom 2 0 3 1", 6);
		Pattern("GenerateTriplet cone 0 0 1", 3);
		Assert.Equal("cone", SpriteOf("Cone"));
		Pattern("GenerateSine coin 0 4 2 0", 5);
		Pattern("GenerateCosine coin 0 4 2 0", 5);
		Pattern("GenerateTriangleWave coin 0 4 3 1", 5);
		Pattern("GenerateLine coin 0 4 1 1", 4);
		Pattern("GenerateBox coin 0 3 2", 6);
		Pattern("GenerateTriangle coin 0 3 5", 6);
		Pattern("GenerateInvertedTriangle coin 0 3 5", 6);
		Pattern("GenerateDiamond coin 0 3 5", 12);
	}

	class Counting : BaseState
	{
		public int entered, executed, exited;
		public override void enterState() { entered++; }
		public override void execute() { executed++; }
		public override void exitState() { exited++; }
	}

	[Fact]
	public void StateMachineExitsTheOldStateEntersTheNewAndRefusesNull()
	{
		GameObject go = new GameObject("AI", typeof(AIEntity));
		AIEntity entity = go.GetComponent<AIEntity>();
		Counting walk = go.AddComponent<Counting>(), run = go.AddComponent<Counting>();
		entity.changeState(walk);
		// The counts imply one execute per frame at 60 frames a second: 0.5 s gives 30 and 0.1 s
		// gives 6.
		Engine.Run(0.5f);
		Assert.Equal(1, walk.entered);
		Assert.Equal(30, walk.executed);
		entity.changeState(run);
		Assert.Equal(1, walk.exited);
		Assert.Same(walk, entity.previousState);
		// A null state still exits run and records it as the previous state, yet run stays current
		// and keeps executing, as the counts below show.
		entity.changeState(null);
		Assert.True(Logged("Trying to enter null state"));
		Assert.Same(run, entity.previousState);
		Assert.Equal(1, run.exited);
		Engine.Run(0.1f);
		Assert.Equal(6, run.executed);
	}
}
