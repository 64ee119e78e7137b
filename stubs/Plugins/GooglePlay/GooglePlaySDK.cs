// Stand-in for the Google Play billing SDK. A plain stand-in, not the SDK: it knows no products
// and sells nothing, so a price query answers an empty JSON array. Only reached when
// GameData.playMode is "GOOGLEPLAY".
using UnityEngine;

public class GooglePlaySDK
{
    static GooglePlaySDK instance;

    public static GooglePlaySDK getInstance()
    {
        if (instance == null)
        {
            instance = new GooglePlaySDK();
        }
        return instance;
    }

    /// <summary>
    /// Prices of the comma-separated product ids, as a JSON array of {productId, price}. No product
    /// is known, so the array is empty.
    /// </summary>
    public string getPrice(string ids)
    {
        Debug.Log("GooglePlaySDK: getPrice " + ids);
        return "[]";
    }
}
