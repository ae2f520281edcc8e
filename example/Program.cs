using System;
using UnityEngine;

// Plays the scene for 20 s at 50 frames a second, the player over the river from 5 s. Prints each spawned bot and,
// after each of SearchWater's 2-second rays, the state; clicks the button the first time it shows.
var scene = new Scene();
BotSpawnPoint[] points = [scene.birds, scene.animals, scene.fishes];
var printed = new int[3];
float ray = 0f;
bool clicked = false;
for (int frame = 1; frame <= 1000; frame++)
{
	if (frame == 250) scene.ToRiver();
	Engine.Frame(0.02f);
	for (int i = 0; i < 3; i++)
		for (; printed[i] < points[i].bots.Count; printed[i]++)
		{
			var bot = points[i].bots[printed[i]];
			Console.WriteLine($"{Time.time:F2}s {points[i].gameObject.name} spawns {bot.name} at {bot.transform.position}, " +
				$"water height {bot.GetComponent<BotController>().WaterHeight}");
		}
	// SearchWater's timer: the ray comes at the first frame past 2 s.
	if ((ray += 0.02f) > 2f)
	{
		ray = 0f;
		Console.WriteLine($"{Time.time:F2}s ray: inWater {scene.swimming.inWater}, button {(scene.button.activeSelf ? "shown" : "hidden")}, " +
			$"river level {scene.river.waterLevel:F4}, surface y {scene.river.transform.position.y:F3}");
		if (scene.button.activeSelf && !clicked)
		{
			clicked = true;
			Console.WriteLine("click: SearchWater.PickWater()");
			scene.search.PickWater();
		}
	}
}
