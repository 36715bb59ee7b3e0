/*
 * A trigger that logs the tag of anything that enters it. When AbilityType is 1, it also freezes a
 * cage that enters; any other value only logs.
 */
using UnityEngine;

public class JumpAbilityFunc : MonoBehaviour
{
    [SerializeField]
    int AbilityType = 0;

    void OnTriggerEnter2D(Collider2D collider) {
        print(collider.gameObject.tag);
        switch(AbilityType) {
            case 1:
                if(collider.gameObject.tag == "Cage") {
                    collider.gameObject.GetComponent<CageFunc>().Freeze();
                }
                break;
        }
    }
}
