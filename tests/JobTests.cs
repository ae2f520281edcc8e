using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that no two tests share the engine's static scene at once.
public class JobTests
{
	static void Play(float seconds)
	{
		for (int i = 0; i < seconds * 50; i++) Engine.Frame(0.02f);
	}

	[Fact]
	public void SpawnPointsSpawnTheirTypeAndFishUnderWater()
	{
		var scene = new Scene();
		Play(20f);
		Assert.All(scene.birds.bots, b => Assert.Contains(b.name, new[] { "Sparrow(Clone)", "Crow(Clone)" }));
		Assert.All(scene.animals.bots, b => Assert.Contains(b.name, new[] { "Deer(Clone)", "Fox(Clone)" }));
		Assert.All(scene.fishes.bots, b => Assert.InRange(b.transform.position.y, 2f, 9f));
		Assert.All(scene.fishes.bots, b => Assert.Contains(b.name, new[] { "Trout(Clone)", "Pike(Clone)" }));
		var all = scene.birds.bots.Concat(scene.animals.bots).Concat(scene.fishes.bots).ToList();
		Assert.True(scene.birds.bots.Any() && scene.animals.bots.Any() && scene.fishes.bots.Any());
		Assert.All(all, b => Assert.Equal(8f, b.GetComponent<BotController>().WaterHeight));
	}

	[Fact]
	public void CollectingLowersTheRiverByAQuarterThenItRefills()
	{
		var scene = new Scene();
		scene.river.PickWater();
		Play(1f);
		Assert.InRange(scene.river.waterLevel, 0.85f, 0.95f);
		Play(2f);
		Assert.Equal(0.765f, scene.river.waterLevel, 0.002f);
		Play(10f);
		Assert.Equal(0.815f, scene.river.waterLevel, 0.002f);
		Assert.Equal(scene.river.waterLevel * 7.3f, scene.river.transform.position.y, 0.0001f);
	}

	[Fact]
	public void WaterSearchShowsTheButtonOverTheRiverOnly()
	{
		var scene = new Scene();
		Play(2.1f);
		Assert.False(scene.swimming.inWater);
		Assert.False(scene.button.activeSelf);
		scene.ToRiver();
		Play(2f);
		Assert.True(scene.swimming.inWater);
		Assert.True(scene.button.activeSelf);
	}

	[Fact]
	public void PickWaterDrawsFromTheRiver()
	{
		var scene = new Scene();
		scene.ToRiver();
		Play(2.1f);
		scene.search.PickWater();
		Play(2.5f);
		Assert.True(scene.river.waterLevel < 0.8f);
		Assert.False(scene.button.activeSelf);
		// The 5-second cooldown has passed by the next ray.
		Play(3.5f);
		Assert.True(scene.button.activeSelf);
	}
}
