/*
 * Resets its world rotation to identity every frame, undoing any rotation inherited from its
 * parents.
 */
using UnityEngine;

public class ItemLookAtRound : MonoBehaviour
{
    void Update()
    {
        transform.rotation = Quaternion.Euler(Vector3.zero);
    }
}
