/*
 * Spawns bird, animal or fish prefabs around this point on a timer, limited both per point and
 * across the scene through the static allBots list. Start removes the marker mesh, finds the
 * player and the water, switches the point to fish when it sits more than one unit under the water
 * surface, and randomizes the first delay. Update rolls a percentage each period and calls
 * CreateBot. CreateBot checks both caps, the player's distance band and the spacing from this
 * point's bots, then picks a prefab through the weight table p and records the new instance in
 * both lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class BotSpawnPoint : MonoBehaviour
{
    [Header("Основные параметры")]
	public BotType botType;
	public int[] p;
	public float maxInstanceDistance = 180f;
	public float minInstanceDistance = 70f;
	public static int maxBotsInScene = 10;
	public float timer = 3f;
	public int randomInstancePercent = 50;
	public int maxBotsInSpawnPoint = 4;
	[Header("Списки префабов ботов")]
	public GameObject[] botBirds;
	public GameObject[] botAnimals;
	public GameObject[] botFishes;
	[Header("Список ботов текущей точки")]
	public List<GameObject> bots;
    public static List<GameObject> allBots;
	private Transform player;
	private Transform water;
	private float d;
	private float nearest;
	private float t;
	private GameObject g;
	private int rnd;

	private void Start()
	{
		Destroy(GetComponent<MeshRenderer>());
		Destroy(GetComponent<MeshFilter>());
		// Without a Player-tagged object, player stays null, so Update returns at once and this
		// point never spawns.
		if (GameObject.FindGameObjectWithTag("Player") == null)
			return;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		water = GameObject.Find("WaterProDaytime").transform;
		bots = new List<GameObject>();
        allBots = new List<GameObject>();
		if (transform.position.y < water.position.y - 1f)
		{
			botType = BotType.Fish;
		}
		// With timer 3, t starts between -3 and 0 and must pass 3, so the first roll comes 3 to 6
		// seconds in, staggering the points.
		t = Random.Range(-3f, timer - 3f);
	}

	private void Update()
	{
		if (!player)
			return;
		t += Time.deltaTime;
		if (t > timer)
		{
			t = 0f;
			// The integer overload gives 1 to 99, so with randomInstancePercent 50, 50 of 99
			// values spawn.
			rnd = Random.Range(1, 100);
			if (rnd <= randomInstancePercent)
			{
				CreateBot(botType);
			}
		}
	}
	
	private void CreateBot(BotType type)
	{
        // Destroyed Unity objects test as false, so this drops killed bots before the caps are
        // counted.
        bots.RemoveAll(b => !b);
        allBots.RemoveAll(b => !b);
        if (allBots.Count < maxBotsInScene && bots.Count < maxBotsInSpawnPoint)
        {
            d = Vector3.Distance(player.position, transform.position);
            // A bot is only made while the player is farther than minInstanceDistance and nearer
            // than maxInstanceDistance.
            if (minInstanceDistance < d && d < maxInstanceDistance)
            {
                nearest = 99999f;
                for (int i = 0; i < bots.Count; i++)
                {
                    if (bots[i] != null)
                    {
                        d = Vector3.Distance(bots[i].transform.position, transform.position);
                        // nearest ends as the closest bot's distance, or 99999 when there is none.
                        if (0.001f < d && d < nearest)
                        {
                            nearest = d;
                        }
                    }
                    else
                    {
                        bots.RemoveAt(i--);
                    }
                }
                // For fish, 90% of attempts set nearest to 0, which fails the 8-unit check below, so
                // nothing spawns.
                if (type == BotType.Fish && Random.Range(0, 100) < 90)
                {
                    nearest = 0f;
                }
                // A new bot needs this point's nearest bot more than 8 units away; with no bots
                // nearest is still 99999, so it passes.
                if (nearest > 8f)
                {
                    // p holds percentage weights: with p {60, 40} and r 75, the sum reaches 60
                    // (not above 75), then 100, so index 1 is chosen.
                    int r = Random.Range(0, 100);
                    int sum = 0;
                    int index = 0;
                    for (; index < p.Length; index++)
                    {
                        sum += p[index];
                        if (r < sum)
                        {
                            break;
                        }
                    }
                    if (type == BotType.Fish)
                    {
                        // Fish appear at a random height between 2 units above the point and 1
                        // unit under the water surface.
                        g = Instantiate(botFishes[index], new Vector3(transform.position.x, Random.Range(transform.position.y + 2f, water.position.y - 1f), transform.position.z), Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0)));
                    }
                    else if (type == BotType.Animal)
                    {
                        g = Instantiate(botAnimals[index], transform.position + new Vector3(0, 1f, 0), Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0)));
                    }
                    else if (type == BotType.Bird)
                    {
                        g = Instantiate(botBirds[index], transform.position + new Vector3(0, Random.Range(5f, 10f), 0), Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0)));
                    }
                    BotController component = g.GetComponent<BotController>();
                    if (component)
                    {
                        // The bot is given a water height 2 units under the surface.
                        component.WaterHeight = water.position.y - 2f;
                    }
                    g.transform.SetParent(transform);
                    bots.Add(g);
                    allBots.Add(g);
                    foreach (GameObject bot in allBots)
                    {
                        if (bot == null)
                        {
                            allBots.Remove(bot);
                            break;
                        }
                    }
                    foreach (GameObject bot in bots)
                    {
                        if (bot == null)
                        {
                            allBots.Remove(bot);
                        }
                    }
                }
            }
        }
	}
}
