/*
 * Destroys the object once its screen x is more than 100 pixels left of the main camera's view.
 */
using UnityEngine;

public class OutBoundRemove : MonoBehaviour
{
    void Update()
    {
        if (Camera.main.WorldToScreenPoint(transform.position).x < -100)
        {
            Destroy(gameObject);
        }
    }
}
