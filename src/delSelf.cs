/*
 * Destroys its own GameObject when delThisItem is called.
 */
using UnityEngine;

public class delSelf : MonoBehaviour
{
    public void delThisItem() {
        Destroy(gameObject);
    }
}
