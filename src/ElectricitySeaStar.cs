/*
 * Destroys parent 0.7 seconds after this component wakes.
 */
using UnityEngine;

public class ElectricitySeaStar : MonoBehaviour
{
    public GameObject parent;
    void Awake()
    {
        Destroy(parent, 0.7f);
    }

}
