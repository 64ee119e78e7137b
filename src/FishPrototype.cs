/*
 * Pairs a style string with a size and a weight. Note that the constructor takes size before
 * weight, which differs from the field order.
 */
using UnityEngine;

public class FishPrototype{

    public string style;//假如是一个鱼群的话
    public int weight;//假如是一个鱼群 计分依次
    public float size;
    public FishPrototype(string style,float size,int weight){
        this.style = style;
        this.weight = weight;
        this.size = size;
    }

}
