/*
 * On click, hides the regular body and shows Pinkie Pie. It also tells the Player-tagged object's
 * PlayerControl to switch to that body, which Start found.
 */
using UnityEngine;

public class PinkieCloud : MonoBehaviour
{
    public GameObject playerBody;
    public GameObject PinkiePie;

    PlayerControl pc;

    // Start is called before the first frame update
    void Start()
    {
        pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
    }

    public void Click() {
        playerBody.SetActive(false);
        PinkiePie.SetActive(true);
        pc.callPinkiePie();
    }
}
