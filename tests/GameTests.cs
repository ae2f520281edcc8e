/*
 * Each test builds a new Scene, which clears the engine's static objects, coroutines and clock. It
 * then steps frames with Play, sometimes moving objects after every frame, and asserts on the
 * spawn points, the river level or the water search. Tests must not overlap, because the engine's
 * state is static. Any static setting a test changes must be put back before the test ends.
 */
using UnityEngine;
using Xunit;

// One class, so that no two tests share the engine's static scene at once.
public class GameTests
{
	/// <summary>
	/// Runs seconds times 50 frames of 0.02 s each, calling eachFrame after each one; for example,
	/// 2.1 s gives 105 frames.
	/// </summary>
	static void Play(float seconds, System.Action eachFrame = null)
	{
		for (int i = 0; i < seconds * 50; i++)
		{
			Engine.Frame(0.02f);
			eachFrame?.Invoke();
		}
	}

	[Fact]
	public void SpawnPointsSpawnTheirTypeAndFishUnderWater()
	{
		var scene = new Scene();
		// Each fish is moved aside, so that the point spawns more.
		Play(20f, () => scene.fishes.bots.ForEach(f => f.transform.position = new Vector3(0f, f.transform.position.y, 0f)));
		Assert.All(new[] { scene.birds, scene.animals, scene.fishes }, p => Assert.NotEmpty(p.bots));
		Assert.All(scene.birds.bots, b => Assert.Matches("Sparrow|Crow", b.name));
		Assert.All(scene.animals.bots, b => Assert.Matches("Deer|Fox", b.name));
		Assert.All(scene.fishes.bots, b => Assert.Matches("Trout|Pike", b.name));
		// Fish must end between 8.5 and 9 high, which is above the point's 6.5 and below the water
		// object's 10.
		Assert.All(scene.fishes.bots, b => Assert.InRange(b.transform.position.y, 8.5f, 9f));
		Assert.All(BotSpawnPoint.allBots, b => Assert.Equal(8f, b.GetComponent<BotController>().WaterHeight));
	}

	[Fact]
	public void SpawnPointsStayIdleOutsideTheDistanceWindowOrWithoutPlayer()
	{
		var scene = new Scene();
		// At z 10 the player is 10 units from the bird and animal points and about 33 from the
		// fish point; this spot and the later one, 250 units away, must both spawn nothing.
		scene.player.transform.position = new Vector3(150f, 20f, 10f);
		Play(5f);
		scene.player.transform.position = new Vector3(400f, 20f, 0f);
		Play(5f);
		Assert.Empty(BotSpawnPoint.allBots);
		scene = new Scene();
		// With no object tagged Player, bots must stay null, not merely empty.
		scene.player.tag = "Untagged";
		Play(5f);
		Assert.Null(scene.birds.bots);
	}

	[Fact]
	public void CapsStopPointsAndWeightsChooseThePrefab()
	{
		var scene = new Scene();
		scene.birds.maxBotsInSpawnPoint = 2;
		// maxBotsInScene is static, so it outlives the Scene and is set back to 10 in the finally
		// block.
		BotSpawnPoint.maxBotsInScene = 8;
		// With p at [0, 100] on every point, only the second prefab of each list (Crow, Fox, Pike)
		// is expected.
		foreach (var point in new[] { scene.birds, scene.animals, scene.fishes }) point.p = [0, 100];
		try
		{
			// Each bot is moved away, so that spacing stops no point.
			Play(20f, () => BotSpawnPoint.allBots.ForEach(b => b.transform.position = new Vector3(0f, 500f, 0f)));
		}
		finally { BotSpawnPoint.maxBotsInScene = 10; }
		// The bird point stops at its own cap of 2, while all three points together stop at the
		// scene cap of 8.
		Assert.Equal(2, scene.birds.bots.Count);
		Assert.Equal(8, BotSpawnPoint.allBots.Count);
		Assert.All(BotSpawnPoint.allBots, b => Assert.Matches("Crow|Fox|Pike", b.name));
		// Destroy only flags the bots, so they stay in the list and count as false; within a
		// second, the list must hold a live bird again.
		scene.birds.bots.ForEach(Object.Destroy);
		Play(1f);
		Assert.Contains(scene.birds.bots, b => b);
	}

	[Fact]
	public void NoBotWhileTheNearestIsWithin8Units()
	{
		var scene = new Scene();
		Play(6f);
		var bot = Assert.Single(scene.animals.bots);
		// At 27.5 the bot is 7.5 above the point at height 20, which keeps the point idle; at 28.5
		// it is 8.5 above, and a second bot must come within 0.2 s.
		bot.transform.position = new Vector3(150f, 27.5f, 20f);
		Play(1f);
		Assert.Single(scene.animals.bots);
		bot.transform.position = new Vector3(150f, 28.5f, 20f);
		Play(0.2f);
		Assert.Equal(2, scene.animals.bots.Count);
	}

	[Fact]
	public void CollectingLowersTheRiverByAQuarterThenItRefills()
	{
		var scene = new Scene();
		scene.river.PickWater();
		Play(1f);
		Assert.InRange(scene.river.waterLevel, 0.85f, 0.95f);
		Play(2f);
		// From 0.765 the level refills to 0.815 over 10 s, which is 0.005 a second.
		Assert.Equal(0.765f, scene.river.waterLevel, 0.002f);
		Play(10f);
		Assert.Equal(0.815f, scene.river.waterLevel, 0.002f);
		// The surface height is the level times the full height of 7.3.
		Assert.Equal(scene.river.waterLevel * 7.3f, scene.river.transform.position.y, 0.0001f);
	}

	[Fact]
	public void RiverRefillsNoHigherThanFull()
	{
		var scene = new Scene();
		// 0.999 plus a second of refill would pass 1, so the level must stop at exactly 1.
		scene.river.waterLevel = 0.999f;
		scene.river.minHeight = 0.3f;
		Play(1f);
		Assert.Equal(1f, scene.river.waterLevel);
		Assert.Equal(7.3f, scene.river.transform.position.y, 0.0001f);
	}

	[Fact]
	public void WaterSearchShowsTheButtonOverTheRiverOnly()
	{
		var scene = new Scene();
		// Both flags are set while the player is over the ground, so the first ray after 2 s must
		// clear them.
		scene.swimming.inWater = true;
		scene.button.SetActive(true);
		Play(2.1f);
		Assert.False(scene.swimming.inWater);
		Assert.False(scene.button.activeSelf);
		scene.ToRiver();
		Play(2f);
		Assert.True(scene.swimming.inWater);
		Assert.True(scene.button.activeSelf);
	}

	[Fact]
	public void WaterSearchKeepsItsStateOnAMissAndHidesTheButtonOverALowRiver()
	{
		var scene = new Scene();
		scene.ToRiver();
		// Over a river at level 0.2, the player counts as in water but gets no button.
		scene.river.waterLevel = 0.2f;
		Play(2.1f);
		Assert.True(scene.swimming.inWater);
		Assert.False(scene.button.activeSelf);
		// At x 500 no box is below, so this miss must leave both flags as they were.
		scene.player.transform.position = new Vector3(500f, 20f, 0f);
		scene.button.SetActive(true);
		Play(2f);
		Assert.True(scene.swimming.inWater);
		Assert.True(scene.button.activeSelf);
	}

	[Fact]
	public void PickWaterDrawsFromTheRiver()
	{
		var scene = new Scene();
		// Before Start has found the river, it finds it itself.
		scene.search.PickWater();
		Assert.True(scene.river.waterLevel < 1f);
		scene = new Scene();
		scene.ToRiver();
		Play(2.1f);
		// The click comes once the ray has shown the button; 2.5 s later, the level must be below
		// 0.8 and the button hidden.
		scene.search.PickWater();
		Play(2.5f);
		Assert.True(scene.river.waterLevel < 0.8f);
		Assert.False(scene.button.activeSelf);
		// The 5-second cooldown has passed by the next ray.
		Play(3.5f);
		Assert.True(scene.button.activeSelf);
	}
}
