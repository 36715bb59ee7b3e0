/*
 * A trigger area whose effect depends on the zoneType set in the Inspector. It freezes a cage that
 * enters, ends the game through c_g when the player enters, or destroys a cage that enters.
 * Objects with any other tag are ignored.
 */
using UnityEngine;

public class FuncZone : MonoBehaviour
{
    /// <summary>
    /// Used only in the PlayerFall case; the other zone types never read it.
    /// </summary>
    public Core_Game c_g; // Mode3 tips function
    public enum ZoneType { FreezeCage = 1, PlayerFall = 2, ClearCage = 3 };
    public ZoneType zoneType = ZoneType.FreezeCage;


    private void OnTriggerEnter2D(Collider2D collider) {
        switch(zoneType) {
            case ZoneType.FreezeCage: // Mode 2 ice wall
                if(collider.gameObject.tag == "Cage") {
                    collider.gameObject.GetComponent<CageFunc>().Freeze();
                }
                break;
            case ZoneType.PlayerFall: // Mode 3 tips
                if(collider.gameObject.tag == "Player") {
                    c_g.gameOver("Cage");
                }
                break;
            case ZoneType.ClearCage: // Mode 2 tips
                if(collider.gameObject.tag == "Cage") {
                    Destroy(collider.gameObject);
                }
                break;
            default:
                break;
        }
    }
}
