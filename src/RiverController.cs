/*
 * Moves the river object between minHeight and maxHeight according to waterLevel in 0 to 1,
 * refilling it slowly each frame, while PickWater drains it in steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RiverController : MonoBehaviour
{
    public float maxHeight = 7.3f;
    public float minHeight;
    public float speed;
    public float waterLevel = 1f;

    private void Update()
    {
        if (waterLevel < 1f)
        {
            // Refilling runs at 0.005 per second, so going from 0 to full takes 200 seconds.
            waterLevel += 0.005f * Time.deltaTime;
            waterLevel = Mathf.Clamp(waterLevel, 0f, 1f);
            var pos = transform.position;
            // With minHeight 0, maxHeight 7.3 and waterLevel 0.5, the river sits at y 3.65.
            pos.y = minHeight + waterLevel * (maxHeight - minHeight);
            transform.position = pos;
        }
    }
    public void PickWater()
    {
        speed = 5f;
        StartCoroutine(PickWaterIE());
    }
    IEnumerator PickWaterIE()
    {
        // Twenty steps of 0.0125, one every 0.125 seconds, lower the level by 0.25 over 2.5
        // seconds.
        for (int i = 0; i < 20; i++)
        {
            waterLevel -= 0.0125f;
            yield return new WaitForSeconds(0.125f);
        }
    }
}
