using System;
using UnityEngine;

// Plays the scene for 20 s at 50 frames a second, the player over the river from 5 s.
var scene = new Scene();
int printed = 0;
float ray = 0f;
bool clicked = false;
for (int frame = 1; frame <= 1000; frame++)
{
	if (frame == 250) scene.ToRiver();
	Engine.Frame(0.02f);
	for (; printed < BotSpawnPoint.allBots.Count; printed++)
	{
		var bot = BotSpawnPoint.allBots[printed];
		Console.WriteLine($"{Time.time:F2}s {bot.transform.parent.gameObject.name} spawns {bot.name} at {bot.transform.position}, " +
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
			Console.WriteLine("click");
			scene.search.PickWater();
		}
	}
}
