/*
 * On the first click with c_g set, calls c_g.freezeGame(false) and destroys itself. Destroy takes
 * effect only after the frame, so isClicked blocks a repeat click in the meantime.
 */
using UnityEngine;

public class mode3_Tips_Func : MonoBehaviour
{
    bool isClicked;
    public Core_Game c_g;

    public void Click() {
        if(!isClicked && c_g != null) {
            c_g.freezeGame(false);
            isClicked = true;
            Destroy(gameObject);
        }
    }
}
