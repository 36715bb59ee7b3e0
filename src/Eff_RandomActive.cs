/*
 * Staggers the appearance of a set of objects. Start hides each one and gives it a random wake
 * time from zero to randomRange_Max seconds. Update then shows each object once its time has
 * passed, gives it a random uniform scale, and turns this component off once the longest possible
 * wait has elapsed.
 */
using UnityEngine;

public class Eff_RandomActive : MonoBehaviour
{
    [SerializeField]
    [Range(0f,5f)]
    private float randomRange_Max;
    [SerializeField]
    [Range(0.7f,4f)]
    private float randomSize_Max;
    [SerializeField]
    private GameObject[] Controlled_Obj;
    private float[] awakeTime;
    private float timePassed;

    // Start is called before the first frame update
    void Start()
    {
        awakeTime = new float[Controlled_Obj.Length];
        for(int i = 0; i < Controlled_Obj.Length; i++) {
            Controlled_Obj[i].SetActive(false);
            awakeTime[i] = Random.Range(0f, randomRange_Max);
        }
    }

    // Update is called once per frame
    void Update()
    {
        timePassed += Time.deltaTime;
        for(int i = 0; i < Controlled_Obj.Length; i++) {
            if(timePassed >= awakeTime[i]) {
                Controlled_Obj[i].SetActive(true);
                float size = Random.Range(0.7f, randomSize_Max);
                Controlled_Obj[i].transform.localScale = new Vector3(size, size, size);
                // Moves the wake time out of reach so the object is not resized again on later
                // frames. The component stops updating once timePassed reaches randomRange_Max.
                awakeTime[i] = randomRange_Max + 99f;
            }
        }
        if(timePassed >= randomRange_Max) {
            this.enabled = false;
        }
    }
}
