using LuaInterface;
using SimpleJSON;
using UnityEngine;

public class EncapsulateBreedFish
{
    /// <summary>
    /// Expects the payload under a "breedFish" key; absent fields come through as empty strings,
    /// zero or false.
    /// </summary>
    public static BreedFish retrieveBreedFish(JSONNode jsonNode)
    {
        JSONNode temp = jsonNode["breedFish"];
        BreedFish fish = new BreedFish();
        fish.user_id = temp["user_id"].Value;
        fish.itemType = temp["itemType"].AsInt;
        fish.rs_style = temp["rs_style"].Value;
        fish.start_time = temp["start_time"].AsInt;
        fish.rm_time = temp["rm_time"].AsInt;
        fish.breeding = temp["breeding"].AsBool;

        return fish;
    }

}
