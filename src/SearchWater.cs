/*
 * Every 2 seconds, casts a ray up to 2000 units straight down from this object. A hit on an object
 * named "River" sets the swimming controller's inWater flag and shows the collect button when the
 * level allows and the cooldown is over. PickWater starts a 5 second cooldown and lowers the river
 * through RiverController.
 */
using UnityEngine;

public class SearchWater : MonoBehaviour
{
    private SwimmingController swimming;
    RiverController river;
    public GameObject collectWaterButton;
    // Use this for initialization
    void Start()
    {
        swimming = GetComponent<SwimmingController>();
        river = Object.FindObjectOfType<RiverController>();
    }
    float waterCooldown;
    public void PickWater()
    {
        waterCooldown = 5f;
        // Looks the river up again in case Start ran before one existed.
        if (river == null)
        {
            river = Object.FindObjectOfType<RiverController>();
        }
        river.PickWater();
    }
    float timer;
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (waterCooldown >= 0f)
        {
            waterCooldown -= Time.deltaTime;
        }
        if (timer > 2f)
        {
            timer = 0f;
            RaycastHit hit;
            Ray ray = new Ray(transform.position, Vector3.down);
            Debug.DrawRay(ray.origin, ray.direction);
            if (Physics.Raycast(ray, out hit, 2000.0f))
            {
                // The button is hidden on any hit and only shown again when the river checks pass;
                // if the ray hits nothing, the button and inWater stay as they were.
                collectWaterButton.SetActive(false);
                if (hit.collider.gameObject.name == "River")
                {
                    // A single pick lowers the level by 0.25, and the button needs more than 0.25
                    // left and the 5 second cooldown over.
                    if (river.waterLevel > 0.25f && waterCooldown < 0f)
                    {
                        collectWaterButton.SetActive(true);
                    }
                    swimming.inWater = true;
                }
                else
                {
                    swimming.inWater = false;
                }
            }
        }
    }
}
