/*
 * Plain data record: identifiers, channel, two counts and a float price.
 */
using UnityEngine;

public class DiamondWare {
    public int id;
    public string ware_id;
    public string channel;
    public int get_num;
    public int give_num;
    public float price;
}
