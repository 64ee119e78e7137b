/*
 * Scrolls the object left every frame and adds a child copy of selectObj, clone by default, after
 * each 130 units moved. Key G makes the next spawn targetObj and switches to spring-eased speed;
 * key H resets that spring to ease from 1000 toward 200, yet also restores a fixed 1000 units per
 * second.
 */
using UnityEngine;

public class RootMove : MonoBehaviour
{
    public float deltaMove = 80;
    public float toMove;
    public float strength = 2;
    public bool isMoveAngle = false;
    public GameObject clone;
    public GameObject targetObj;

    private float moveRecord;
    public bool lowSpeed = false;

    private GameObject selectObj;
    void Start()
    {
        selectObj = clone;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            selectObj = targetObj;
            lowSpeed = true;
            strength = 2;
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            lowSpeed = false;
            deltaMove = 1000;
            toMove = 200;
        }

        float distance = 0;
        if (lowSpeed)
        {
            deltaMove = NGUIMath.SpringLerp(deltaMove, toMove, strength, Time.deltaTime);
            distance = deltaMove * Time.deltaTime;
        }
        else
        {
            // Without lowSpeed the deltaMove spring is ignored and the speed is fixed.
            distance = 1000 * Time.deltaTime;
        }
        transform.localPosition -= new Vector3(distance, 0, 0);

        moveRecord += distance;
        if (moveRecord >= 130)
        {
            Debug.Log("true");
            moveRecord = 0;
            GameObject spawned = NGUITools.AddChild(gameObject, selectObj);
            // Offsetting by the parent's own x keeps each spawn at x 450 in the parent's space;
            // e.g. the root at -260 gives the child local x 710.
            spawned.transform.localPosition = new Vector3(450 - transform.localPosition.x, 0, 0);
            spawned.SetActive(true);
            // targetObj is spawned only once per G press before spawning falls back to clone.
            if (selectObj == targetObj)
            {
                selectObj = clone;
            }
        }
    }
}
