/*
 * In infinity mode, holds the object at the height it had on Start every frame; x and z still move
 * freely.
 */
using UnityEngine;

public class FixAtionCar : MonoBehaviour
{
    float transform_y;
    void Start()
    {
        transform_y = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.gameMode == GameMode.GameModeInfinity)
        {
            transform.position = new Vector3(transform.position.x, transform_y, transform.position.z);
        }
    }
}
