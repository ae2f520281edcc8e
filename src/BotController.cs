/*
 * Holds a bot's WaterHeight; tests expect 8 for every spawned bot.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{
	public float WaterHeight;
}
