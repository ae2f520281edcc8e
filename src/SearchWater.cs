using UnityEngine;

public class SearchWater : MonoBehaviour
{
    private SwimmingController sc;
    RiverController rc;
    public GameObject collectWaterButton;
    // Use this for initialization
    void Start()
    {
        sc = GetComponent<SwimmingController>();
        rc = Object.FindObjectOfType<RiverController>();
    }
    float waterCooldown;
    public void PickWater()
    {
        waterCooldown = 5f;
        if (rc == null)
        {
            rc = Object.FindObjectOfType<RiverController>();
        }
        rc.PickWater();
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
        // The downward ray is cast only once every 2 seconds, so the button and swimming state can
        // lag by that long.
        if (timer > 2f)
        {
            timer = 0f;
            RaycastHit _hit;
            Ray _ray = new Ray(transform.position, Vector3.down);
            Debug.DrawRay(_ray.origin, _ray.direction);
            if (Physics.Raycast(_ray, out _hit, 2000.0f))
            {
                string n = _hit.collider.gameObject.name;
                // Hidden on every hit so it stays off over anything not named River; a missed ray
                // keeps previous state.
                collectWaterButton.SetActive(false);
                if (n == "River")
                {
                    // Needs over a quarter of the river level.
                    if (rc.waterLevel > 0.25f && waterCooldown < 0f)
                    {
                        collectWaterButton.SetActive(true);
                    }
                    sc.inWater = true;
                }
                else
                {
                    sc.inWater = false;
                }
            }
        }
    }
}
