using UnityEngine;

public class PinkieSense : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void sense() {
        // Range is exclusive at the top, so this is a 1-in-5 chance.
        if(Random.Range(1, 6) == 1) {
            gameObject.GetComponent<Animator>().SetTrigger("Peep");
        }
    }
}
