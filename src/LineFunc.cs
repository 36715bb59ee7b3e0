/*
 * Keeps a line at the best height the player's body has reached; the line only ever moves up. Each
 * unpaused frame it shows that height as text and scrolls the camera toward the line. It also
 * steps the cage charge and falling speeds on c_g as height thresholds are passed. InitialData
 * resets the line for a new round, and a height of 220 ends the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineFunc : MonoBehaviour
{
    public Transform Player;
    public float playerBodyHeight;
    public SpriteRenderer Line_Shine;
    public Text HeightText;
    [SerializeField]
    private Camera mainCamera;
    private float startHeight;
    /// <summary>
    /// Glow level from 0 to 1. It fills in 0.25 s while the player pushes the line up and fades
    /// over about 1.4 s otherwise.
    /// </summary>
    private float shineRatio;
    [SerializeField]
    private Core_Game c_g;
    [SerializeField]
    private float[] CageSpeedUp_onHeight;
    [SerializeField]
    private float[] CageSpeedUp_ratio;
    [SerializeField]
    private float[] CageFallingSpeedUp_onHeight;
    [SerializeField]
    private float[] CageFallingSpeedUp_ratio;
    private int SpeedUpTime;
    private int FSpeedUpTime;

    public bool pause;

    // Start is called before the first frame update
    void Start()
    {
        startHeight = gameObject.transform.localPosition.y;
    }

    // Update is called once per frame
    void Update()
    {
        if(pause)
            return;
        updateHeightScore();
        updateCameraPos();
        updateCageSpeed();
        updateCageFallingSpeed();
    }

    public void InitialData() {
        pause = false;
        // Both speed-up steps start over, as resetGame puts the charge and falling speeds back.
        SpeedUpTime = 0;
        FSpeedUpTime = 0;
        gameObject.transform.position = c_g.line_startPos;
    }

    void updateHeightScore() {
        float Y = playerBodyHeight + Player.localPosition.y;
        if(Y >= gameObject.transform.localPosition.y) {
            Vector2 Line_localPos = gameObject.transform.localPosition;
            Line_localPos.y = Y;
            gameObject.transform.localPosition = Line_localPos;
            shineRatio += Time.deltaTime * 4f;
            if(shineRatio >= 1f)
                shineRatio = 1f;
        }
        else {
            shineRatio -= Time.deltaTime * 0.7f;
            if(shineRatio <= 0f)
                shineRatio = 0f;
        }

        HeightText.text = finalHeight().ToString("f2") + "m";
        Line_Shine.color = new Color(1, 1, 1, shineRatio);
        // The extra 0.5 keeps the height text readable after the glow has faded.
        HeightText.color = new Color(1, 1, 1, shineRatio + 0.5f);
        if(finalHeight() >= 220) {
            c_g.gameOver("Pony");
        }
    }
    void updateCameraPos() {
        float Line_PosY = gameObject.transform.position.y;
        float camera_PosY = mainCamera.transform.position.y;
        if(Line_PosY > camera_PosY) {
            // Closes part of the gap each frame, aiming 0.5 above the line. For example, a gap of
            // 2 at 60 fps moves the camera about 2.5 × 2 / 60 ≈ 0.083 that frame.
            camera_PosY += (Line_PosY - camera_PosY + 0.5f) * Time.deltaTime * 2f;
            Vector3 newPos = mainCamera.transform.position;
            newPos.y = camera_PosY;
            mainCamera.transform.position = newPos;
        }
    }
    void updateCageSpeed() {
        if(SpeedUpTime >= CageSpeedUp_onHeight.Length) //Count All
            return;
        if(finalHeight() >= CageSpeedUp_onHeight[SpeedUpTime]) {
            const float defaultV = 1f;
            // The stored ratio is inverted before it is passed on, so a value of 2 becomes 0.5.
            float ratio = defaultV / CageSpeedUp_ratio[SpeedUpTime];
            c_g.setChargeSpeed(ratio);
            SpeedUpTime++;
        }
    }
    void updateCageFallingSpeed() {
        if(FSpeedUpTime >= CageFallingSpeedUp_onHeight.Length) //Count All
            return;
        
        if(finalHeight() >= CageFallingSpeedUp_onHeight[FSpeedUpTime]) {
            float ratio = CageFallingSpeedUp_ratio[FSpeedUpTime];
            c_g.setFallingSpeed(ratio);
            FSpeedUpTime++;
        }
    }

    public float finalHeight() {
        return Mathf.Abs(gameObject.transform.localPosition.y - startHeight) * 1.2f; // True Height
    }
}
