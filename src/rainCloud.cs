/*
 * Spawns rain as children of this object. Every rainLevel tenths of a second, it creates two to
 * five raindrops at random spots along a fixed local strip. Each drop gets one of three depth
 * levels, and higher levels make drops smaller, slower, fainter and longer-lived.
 */
using UnityEngine;

public class rainCloud : MonoBehaviour
{
    [SerializeField]
    GameObject rainObj;
    [SerializeField]
    float rainLevel = 1f; // count: 0.1s, to instantiate raindrop a second
    float nowTime;

    void Start()
    {
        
    }

    void Update()
    {
        nowTime += Time.deltaTime;
        // With rainLevel 1, a batch spawns about every 0.1 s. Time left over past the interval is
        // dropped when the timer resets.
        if(nowTime >= rainLevel / 10f) {
            nowTime = 0;
            // The integer Random.Range excludes its maximum, so this gives 2 to 5 drops.
            int totalRain = Random.Range(2, 6);
            for(int i = 0; i < totalRain;i++) {
                int level = Random.Range(1, 4); // 1~3
                createRainDrop(level);
            }
        }
    }

    void createRainDrop(int level) {
        const float cloudMinX = -4.82f, cloudMaxX = 24.42f;
        const float dropMinY = -0.42f, dropMaxY = 0f;
        float x = Random.Range(cloudMinX, cloudMaxX);
        float y = Random.Range(dropMinY, dropMaxY);
        GameObject rainDrop = Instantiate(rainObj, gameObject.transform, false);
        rainDrop.transform.localPosition = new Vector2(x, y);
        Raindrop rd = rainDrop.GetComponent<Raindrop>();
        // One shared factor scales all four values. For example, 1.1 on level 2 gives size 0.88,
        // speed 7.04, alpha 0.88 and lifetime 1.375.
        float randomFactor = Random.Range(0.9f, 1.1f);
        switch(level) {
            case 1:
                rd.size = 1 * randomFactor;
                rd.Speed = 8 * randomFactor;
                rd.alpha = 1 * randomFactor;
                rd.lifetime = 1 * randomFactor;
                break;
            case 2:
                rd.size = 0.8f * randomFactor;
                rd.Speed = 0.8f * 8 * randomFactor;
                rd.alpha = 0.8f * randomFactor;
                rd.lifetime = 1.25f * randomFactor;
                break;
            case 3:
                rd.size = 0.6f * randomFactor;
                rd.Speed = 0.6f * 8 * randomFactor;
                rd.alpha = 0.6f * randomFactor;
                rd.lifetime = 1.67f * randomFactor;
                break;
        }
        // Must come after the fields are set, because it reads size and alpha.
        rd.initial_raindrop();
    }
}
