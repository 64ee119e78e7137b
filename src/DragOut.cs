/*
 * Clamps the object's local y into minHeight..maxHeight every frame, leaving x and z alone. If
 * minHeight exceeds maxHeight, y always ends at minHeight.
 */
using UnityEngine;
public class DragOut : MonoBehaviour
{
    public float maxHeight;
    public float minHeight;
 
    void Update()
    {
        if (transform.localPosition.y >= maxHeight) {
            transform.localPosition = new Vector3(transform.localPosition.x, maxHeight, transform.localPosition.z);
        }
        if (transform.localPosition.y <= minHeight) {
            transform.localPosition = new Vector3(transform.localPosition.x, minHeight, transform.localPosition.z);
        }
    }
}
