/*
 * Runs the cage-placing side. Cage slots charge one at a time, each taking ChargingCost seconds,
 * and each click or AI call at or above yBorder spends one charged slot. That drops the front cage
 * of the queue at that screen point. cageNow holds each slot's sprite index, shown through cageUI,
 * and shifts forward after each drop with a new random cage at the back. Until initialCage runs,
 * the slot limit is zero and nothing charges.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerB_Control : MonoBehaviour
{
    public float yBorder;
    public GameObject[] CageObj;
    public float ChargingCost = 4.2f;
    public float default_ChargingCost = 4.2f;
    float ChargingNow;
    int cageCountNow;
    int cageCountLimit;

    public CageUI cageUI;
    public Sprite[] CageImg;
    int[] cageNow;

    public float CageFallingSpeed = 1;
    public bool pause;

    // Start is called before the first frame update
    void Start()
    {
        // Half the rect's height below its position. Touch positions are compared against this
        // value.
        yBorder = gameObject.transform.position.y - (transform as RectTransform).sizeDelta.y / 2;
    }

    // Update is called once per frame
    void Update()
    {
        updateCageData();
    }

    public void initialCage(float chargeSpeed = 1, float fallingSpeed = 1) {
        cageCountLimit = cageUI.cageImg.Length;
        cageNow = new int[cageCountLimit];

        CageFallingSpeed = fallingSpeed;

        ChargingNow = 0;
        cageCountNow = 0;

        for(int i = 0; i < cageCountLimit; i++)
            randomCage(i);
        setChargeSpeed(chargeSpeed);

        pause = false;
    }
    public void setChargeSpeed(float ratio) {
        ChargingCost = default_ChargingCost * ratio; // > 1 -> slow
    }
    public void setFallingSpeed(float ratio) {
        CageFallingSpeed = ratio;
    }
    public int get_cageCountNow() {
        return cageCountNow;
    }
    public int get_cageCountMax() {
        return cageCountLimit;
    }

    void updateCageData() {
        if(pause)
            return;
        
        // Charging advances only while some slot is empty; when every slot is full, the timer is
        // held at zero.
        if(cageCountNow < cageCountLimit)
            ChargingNow += Time.deltaTime;
        else {
            ChargingNow = 0f;
            return;
        }
        // charge
        if(ChargingNow >= ChargingCost) {
            ChargingNow = 0;
            cageUI.updateCageCharge(cageCountNow, 1); // fill charge
            cageCountNow++;
        }
        else {
            cageUI.updateCageCharge(cageCountNow, ChargingNow / ChargingCost); // charging
            // Slots past the one now charging show no charge, for example after a drop lowers the
            // count.
            for(int i = cageCountNow + 1;i < cageCountLimit;i++) {
                cageUI.updateCageCharge(i, 0); // Clear charge
            }
        }
    }

    void randomCage(int cagePos) {
        int cageImgNow = Random.Range(0, CageImg.Length);
        cageUI.resetCageImg(cagePos, CageImg[cageImgNow]);
        cageNow[cagePos] = cageImgNow;
    }

    public void OnClick() { // from player_B
        if(pause)
            return;
        int touchCount = Input.touchCount;
        for(int i = 0;i < touchCount;i++) {
            Vector2 touchPosition = Input.GetTouch(i).position;
            if(touchPosition.y >= yBorder) {
                createCage(touchPosition);
                return; // Only can put Cage once per Frame
            }
        }
    }
    public void AI_Click(Vector2 touchPosition) {
        if(pause) {
            return;
        }
        if(touchPosition.y >= yBorder) {
            createCage(touchPosition);
        }
    }

    void createCage(Vector2 position) {
        Vector2 worldPos = Camera.main.ScreenToWorldPoint(position);
        int cageObjNow = Random.Range(0, CageObj.Length);
        if(cageCountNow > 0) {
            // cageNow holds indices into CageImg but picks from CageObj here, so the two arrays
            // are expected to match by index.
            GameObject clone = Instantiate(CageObj[cageNow[0]], 
                                            worldPos, Quaternion.identity);
            clone.GetComponent<Rigidbody2D>().gravityScale *= CageFallingSpeed;

            // Shifts slots forward by one: [2,0,1] becomes [0,1,x], where x is a new random cage
            // filled in by randomCage.
            for(int i = 0;i < cageCountLimit - 1; i++) {
                cageNow[i] = cageNow[i + 1];
                cageUI.setCageImg(i, CageImg[cageNow[i]]);
            }
            randomCage(cageCountLimit - 1);
            cageCountNow--;
        }
    }
}
