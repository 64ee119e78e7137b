/*
 * Holds two object references, normal and happy, set from outside; it has no behaviour of its own.
 */
using UnityEngine;

public class DoubleHp : MonoBehaviour
{
	public GameObject normal;

	public GameObject happy;
}
