/*
 * Holds inspector references to the fish and rubbish objects, grids, items and perfectBgs, and has
 * no methods.
 */
using UnityEngine;

public class TujianManage : MonoBehaviour {
	public GameObject rubbish;
	public GameObject fish;
	public GameObject tujianGrid;
	public GameObject tujianPerfectGrid;
	public GameObject rubbishGrid;
	public GameObject tujianItem;
	public GameObject rubbishItem;
	public GameObject[] perfectBgs;

}
