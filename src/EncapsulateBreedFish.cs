/*
 * Builds a BreedFish from the breedFish object nested in parsed JSON, copying six fields: user_id
 * and rs_style as strings, itemType and both times as ints, and breeding as a bool.
 */
using LuaInterface;
using SimpleJSON;
using UnityEngine;

public class EncapsulateBreedFish
{
    public static BreedFish retrieveBreedFish(JSONNode jsonNode)
    {
        JSONNode fishNode = jsonNode["breedFish"];
        BreedFish fish = new BreedFish();
        fish.user_id = fishNode["user_id"].Value;
        fish.itemType = fishNode["itemType"].AsInt;
        fish.rs_style = fishNode["rs_style"].Value;
        fish.start_time = fishNode["start_time"].AsInt;
        fish.rm_time = fishNode["rm_time"].AsInt;
        fish.breeding = fishNode["breeding"].AsBool;

        return fish;
    }

}
