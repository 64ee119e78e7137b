/*
 * Any trigger contact slows the linked RootMove by retargeting its spring toward 10 at strength 4.
 */
using UnityEngine;

public class ItemInBubble : MonoBehaviour {
    
    public RootMove rootMove;

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("into");
        rootMove.toMove = 10;
        rootMove.strength = 4;
    }
}
