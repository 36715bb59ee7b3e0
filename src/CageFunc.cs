/*
 * Ends the game, reporting it once, when a Player-tagged collider stays inside this cage while the
 * cage is near upright. Freeze is separate: it stops the cage's physics and greys its first child
 * sprite.
 */
using UnityEngine;

public class CageFunc : MonoBehaviour
{
    Core_Game c_g;
    private bool wasTriggered;

    void OnTriggerStay2D(Collider2D target)
    {
        // OnTriggerStay2D fires on every physics step of contact, so this flag keeps gameOver to a
        // single call per cage.
        if (wasTriggered) return;
        if(target.gameObject.tag == "Player")
        {
            // For a rotation about z, the quaternion's z is the sine of half the angle. Below the
            // sine of 45°, the tilt is under 90° either way.
            if( Mathf.Abs( this.transform.localRotation.z ) < 0.7071068f )
            {
            wasTriggered = true;
            c_g = GameObject.FindGameObjectWithTag("Core").GetComponent<Core_Game>();
            c_g.gameOver("Cage");
            }
        }
    }


    public void Freeze()
    {
        GameObject cage = this.gameObject;
        Rigidbody2D rb = cage.GetComponent<Rigidbody2D>();

        rb.bodyType = RigidbodyType2D.Kinematic;
        rb.velocity = new Vector2(0, 0);
        rb.angularVelocity = 0f;
        cage.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f);
    }

}
