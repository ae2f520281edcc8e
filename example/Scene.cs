/*
 * Creating a Scene first empties the engine and resets its clock, so each new Scene replaces the
 * last one. The references it keeps let the example and the tests move the player, read the river
 * and inspect each spawn point. Ground and river are 20 by 1 by 20 boxes centred at height 7.3 and
 * 30 units apart on x. A vertical line at x 0 therefore crosses only the ground, and one at x 30
 * crosses only the river.
 */
using UnityEngine;

// Built in code: the player on the ground beside the river, the water object, a spawn point of each bot type.
public class Scene
{
	public GameObject player, button;
	public SearchWater search;
	public SwimmingController swimming;
	public RiverController river;
	public BotSpawnPoint birds, animals, fishes;

	public Scene()
	{
		Engine.NewScene();
		player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(0f, 20f, 0f);
		swimming = player.AddComponent<SwimmingController>();
		search = player.AddComponent<SearchWater>();
		// The scene field and SearchWater's field hold the same object, so the scene can read the
		// button's state.
		search.collectWaterButton = button = new GameObject("CollectWaterButton");
		button.SetActive(false);
		new GameObject("WaterProDaytime").transform.position = new Vector3(0f, 10f, 0f);
		Box("Ground", 0f);
		river = Box("River", 30f).AddComponent<RiverController>();
		birds = Point("BirdPoint", BotType.Bird, new Vector3(150f, 20f, 0f));
		animals = Point("AnimalPoint", BotType.Animal, new Vector3(150f, 20f, 20f));
		// More than 1 unit under the water object: it turns to fish.
		fishes = Point("FishPoint", BotType.Animal, new Vector3(150f, 6.5f, 40f));
	}

	/// <summary>
	/// x 30 is the river box's centre, so the player moves from above the ground to above the river
	/// at the same height of 20.
	/// </summary>
	public void ToRiver() => player.transform.position = new Vector3(30f, 20f, 0f);

	static GameObject Box(string name, float x)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, 7.3f, 0f);
		g.AddComponent<BoxCollider>().size = new Vector3(20f, 1f, 20f);
		return g;
	}

	/// <summary>
	/// Each prefab is an ordinary active scene object, made anew for every spawn point.
	/// </summary>
	static GameObject Prefab(string name)
	{
		var g = new GameObject(name);
		g.AddComponent<BotController>();
		return g;
	}

	static BotSpawnPoint Point(string name, BotType type, Vector3 position)
	{
		var g = new GameObject(name);
		g.transform.position = position;
		g.AddComponent<MeshRenderer>();
		g.AddComponent<MeshFilter>();
		var point = g.AddComponent<BotSpawnPoint>();
		point.botType = type;
		point.p = [60, 40];
		point.timer = 0.1f;
		point.randomInstancePercent = 100;
		point.botBirds = [Prefab("Sparrow"), Prefab("Crow")];
		point.botAnimals = [Prefab("Deer"), Prefab("Fox")];
		point.botFishes = [Prefab("Trout"), Prefab("Pike")];
		return point;
	}
}
