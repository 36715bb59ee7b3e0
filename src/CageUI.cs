/*
 * Drives per-slot cage icons. cageImg and cageChargeImg are parallel arrays indexed by the same
 * cageID. A 0..1 charge ratio sets each icon's alpha and its overlay's position and tint.
 */
using UnityEngine;
using UnityEngine.UI;


public class CageUI : MonoBehaviour
{
    public Image[] cageChargeImg;      //子供スパンのUIアタッチ用
    public Image[] cageImg;      //子供スパンのUIアタッチ用

    //どのケージにも入る画像をここから送る
    public void setCageImg(int cageID, Sprite sprite)
    {
        cageImg[cageID].sprite = sprite;
    }

    public void resetCageImg(int cageID, Sprite sprite)
    {
        cageImg[cageID].sprite = sprite;
        // Alpha 0 hides the icon until updateCageCharge raises it again.
        cageImg[cageID].color = new Color(0, 0, 0, 0);
    }

    public void updateCageCharge(int cageID, float chargeRatio)
    {
        //cageが充電完了した時
        if (chargeRatio >= 1)
        {
            cageChargeImg[cageID].transform.localPosition = new Vector2(0, 0);
            cageChargeImg[cageID].color = new Color(0.4745098f, 1f, 0.5901514f, 0.4705882f);
            cageImg[cageID].color = new Color(1f, 1f, 1f, 1f);
        }
        //充電途中の時
        else
        {

        cageImg[cageID].color         = new Color(1f, 1f, 1f, chargeRatio);
        // The overlay slides down as charge rises. A ratio of 0.25 gives y = 122 − 30.5 = 91.5,
        // and a ratio of 1 gives 0, the spot the full-charge branch uses.
        cageChargeImg[cageID].gameObject.transform.localPosition   = new Vector2(0, 122 - 122 * chargeRatio);
        cageChargeImg[cageID].color = new Color(1f, 0.912734f, 0.4745098f, 0.4705882f);

        }        
    }
}
