/*
 * Grounds the player, restoring its jumps, on each physics step this trigger overlaps a Cage or
 * Land object.
 */
using UnityEngine;

public class Player_GroundCheck : MonoBehaviour
{
    public PlayerControl pc;
    void OnTriggerStay2D(Collider2D target) {
        if(target.gameObject.tag == "Cage" || target.gameObject.tag == "Land")
            pc.Land(true);
    }
}
