/*
 * Makes the eyes follow a bubble. Each frame the eyes move part of the way toward it in world
 * space. Their local offset from the starting position is then clamped to a square of ±eyeRedio on
 * each axis.
 */
using UnityEngine;

public class BigFish : MonoBehaviour {
    public GameObject eyes;
    private Transform eyesTran;
    private float eyeRedio = 5;
    public GameObject bubble;
    private Vector3 initV3;
    void Start () {
        eyesTran = eyes.transform;
        initV3 = eyesTran.localPosition;
    }
	
	void Update () {
        // Each frame covers 1/100 of the remaining gap, so the eyes ease in and the speed depends
        // on frame rate. A bubble 200 units away moves the eyes 2 units.
        eyesTran.position += (bubble.transform.position - eyesTran.position)/100;

        if (eyesTran.localPosition.x - initV3.x <= -eyeRedio) {
            // The clamp lines also reset local z to 0.
            eyesTran.localPosition = new Vector3(initV3.x - eyeRedio, eyesTran.localPosition.y, 0);
        }
        if (eyesTran.localPosition.x - initV3.x >= eyeRedio) {
            eyesTran.localPosition = new Vector3(initV3.x + eyeRedio, eyesTran.localPosition.y, 0);
        }
        if (eyesTran.localPosition.y -initV3.y >= eyeRedio) {
            eyesTran.localPosition = new Vector3(eyesTran.localPosition.x, initV3.y + eyeRedio, 0);
        }
        if (eyesTran.localPosition.y - initV3.y <= -eyeRedio) {
            eyesTran.localPosition = new Vector3(eyesTran.localPosition.x, initV3.y - eyeRedio, 0);
        }
	}
}
