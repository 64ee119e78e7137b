/*
 * Setting IsLock shows or hides the assigned button. The property has no getter.
 */
using UnityEngine;

public class BubbleIsLock : MonoBehaviour {

    private bool isLock = true;

    public GameObject button;

    public bool IsLock {
        // true activates the button and false deactivates it, so button must be assigned before
        // the property is set.
        set { button.SetActive(value); }
    }
}
