/*
 * When the exit trigger leaves a Map-tagged collider while its car sits below height 0.7, the car
 * is told it is leaving.
 */
using UnityEngine;

public class CarExit : MonoBehaviour
{
    public GameObject carObject;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Map"))
        {
            Car targetCar = carObject.GetComponent<Car>();
            if (targetCar.transform.position.y < 0.7f)
            {
                targetCar.CarWillExit();
            }
        }
    }
}
