/*
 * Moves the object around an ellipse centred on the world origin at a fixed height, with radius b
 * along x and radius a along z, turning to face its direction of travel. Start attaches a tail
 * prefab as a child at its local origin.
 */
using UnityEngine;

public class SharkController : MonoBehaviour {

    public GameObject tailPrefab;
    [Header("z轴半径")]
    public float a = 15;
    [Header("x轴半径")]
    public float b = 15;
    GameObject tailObj;
    float angle = 0f; //角度
    [Header("速度")]
    public float angleSpeed = 0.5f;
    float z;
    float x;

    Vector3 _pos;
    // Use this for initialization
    void Start () {
        tailObj = GameObject.Instantiate(tailPrefab, transform);
        tailObj.transform.localRotation = Quaternion.identity;
        tailObj.transform.localPosition = Vector3.zero;
        angle = 0;

        // Angle 0 puts the start point at (0, -1.8, a).
        transform.position = new Vector3(b * Mathf.Sin(0), -1.8f, a * Mathf.Cos(0));
    }
	
	// Update is called once per frame
	void Update () {

        // Sin and Cos take radians, so the default 0.5 rad/s makes one lap in about 12.6 s.
        angle += Time.deltaTime * angleSpeed;

        Vector3 oldPos = transform.position;

        z = a * Mathf.Cos(angle); //z轴的y轴的偏移量.
        x = b * Mathf.Sin(angle); //x轴的y轴的偏移量.

        _pos = new Vector3(x, transform.position.y, z);

        // Lerp by deltaTime closes only part of the gap each frame, so the object trails the
        // ellipse point.
        transform.position = Vector3.Lerp(transform.position, _pos, Time.deltaTime);
        Quaternion rot =  Quaternion.LookRotation(transform.position - oldPos);
        // Only the yaw of the movement direction is kept, offset by -90 degrees.
        transform.localRotation = Quaternion.Euler(0, rot.eulerAngles.y - 90, 0);
    }
}
