using UnityEngine;

public class WinningFruit : MonoBehaviour
{
    public Core_Game c_g;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision) { // Win
        // Touching this object ends the game as a win for the climbing player.
        if(collision.gameObject.tag == "Player") {
            c_g.gameOver("Pony");
        }
    }
}
