/*
 * Cycles a three-way game-mode selector. Each Click advances a private counter 1→2→3→1, copies it
 * into c_g.mode and restyles the three option images. The selected image is shown at full size and
 * white, and the other two shrink to 0.7 and dim to 0.8 grey. Start sets the first state, so the
 * counter, c_g.mode and the highlight agree before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI_Button : MonoBehaviour
{
    /// <summary>
    /// Each state change writes the counter here, so the chosen mode is what the rest of the game
    /// reads.
    /// </summary>
    public Core_Game c_g;

    public GameObject SinglePlayer;
    public GameObject DoublePlayer;
    public GameObject InfiniteMode;

    /// <summary>
    /// Private cursor kept in the range 1..3. Click decides the next state only from this value and
    /// never reads c_g.mode back.
    /// </summary>
    int mode = 1;

    void Start()
    {
        // Starts at 1, matching single-player shown as selected below, so the first Click advances
        // to 2 (two-player).
        mode = 1;

        //一人
        c_g.mode = 1;
        // The selected style is scale 1 with opaque white. The unselected style is 0.7 in x and y
        // with grey 0.8, keeping z at 1. Every switch case below reuses these same two styles.
        SinglePlayer.transform.localScale = new Vector3(1f, 1f, 1f);
        SinglePlayer.GetComponent<Image>().color = new Color(1, 1, 1);
        DoublePlayer.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        DoublePlayer.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
        InfiniteMode.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        InfiniteMode.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
    }

    public void Click()
    {
        mode++;
        // Wraps past the last option: from 3 the increment gives 4, which resets to 1, so clicks
        // run 1, 2, 3, 1 and so on.
        if (mode >= 4)
        {
            mode = 1;
        }

        // Each case sets all three images, not just the two that changed, so the display is
        // correct whatever the previous state was.
        switch (mode)
        {
            case 1:
                //一人
                c_g.mode = 1;
                SinglePlayer.transform.localScale = new Vector3(1f, 1f, 1f);
                SinglePlayer.GetComponent<Image>().color = new Color(1, 1, 1);
                DoublePlayer.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                DoublePlayer.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
                InfiniteMode.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                InfiniteMode.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
                break;
            case 2:
                //二人
                c_g.mode = 2;
                SinglePlayer.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                SinglePlayer.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
                DoublePlayer.transform.localScale = new Vector3(1f, 1f, 1f);
                DoublePlayer.GetComponent<Image>().color = new Color(1, 1, 1);
                InfiniteMode.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                InfiniteMode.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
                break;
            case 3:
                //無限
                c_g.mode = 3;
                SinglePlayer.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                SinglePlayer.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
                DoublePlayer.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                DoublePlayer.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
                InfiniteMode.transform.localScale = new Vector3(1f, 1f, 1f);
                InfiniteMode.GetComponent<Image>().color = new Color(1, 1, 1);
                break;
        }
    }
}
