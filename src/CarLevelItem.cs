/*
 * Builds a fixed table of 35 grade entries from embedded JSON and looks them up by id. LoadJson
 * parses the text once into the shared static items array, wrapping the bare array so JsonUtility
 * can read it. GetCarLevel then searches that array and returns null until LoadJson has run.
 * LevelScore derives a score from an entry's id alone.
 */
using System;
using UnityEngine;

[Serializable]
public class CarLevelItem
{
    [SerializeField]
    public string grade;
    /// <summary>
    /// Runs 1 to 35 in the table; it is the lookup key for GetCarLevel and the only input to
    /// LevelScore.
    /// </summary>
    [SerializeField]
    public int id;
    [SerializeField]
    public int icon;
    /// <summary>
    /// Rises by 0.02 per id, from 0.1 at id 1 to 0.78 at id 35.
    /// </summary>
    [SerializeField]
    public float aiprobability;
    /// <summary>
    /// Set to 1 only at ids 6, 11, 16, 21, 26 and 31, the first entry of each five-id group after
    /// the first, and 0 elsewhere.
    /// </summary>
    [SerializeField]
    public int upgrade;
    /// <summary>
    /// Font and outline each hold three comma-separated numbers as text; entries in the same
    /// five-id group share one pair, as they share one icon.
    /// </summary>
    [SerializeField]
    public string font;
    [SerializeField]
    public string outline;
    
    /// <summary>
    /// A bare JSON array with ids in ascending order, which LoadJson wraps before parsing.
    /// </summary>
    private static string jsonContent = "[{\"id\":1,\"grade\":\"Copper 5\",\"icon\":1,\"aiprobability\":0.1,\"upgrade\":0,\"font\":\"233,117,37\",\"outline\":\"138,80,48\"},{\"id\":2,\"grade\":\"Copper 4\",\"icon\":1,\"aiprobability\":0.12,\"upgrade\":0,\"font\":\"233,117,37\",\"outline\":\"138,80,48\"},{\"id\":3,\"grade\":\"Copper 3\",\"icon\":1,\"aiprobability\":0.14,\"upgrade\":0,\"font\":\"233,117,37\",\"outline\":\"138,80,48\"},{\"id\":4,\"grade\":\"Copper 2\",\"icon\":1,\"aiprobability\":0.16,\"upgrade\":0,\"font\":\"233,117,37\",\"outline\":\"138,80,48\"},{\"id\":5,\"grade\":\"Copper 1\",\"icon\":1,\"aiprobability\":0.18,\"upgrade\":0,\"font\":\"233,117,37\",\"outline\":\"138,80,48\"},{\"id\":6,\"grade\":\"Silver 5\",\"icon\":2,\"aiprobability\":0.2,\"upgrade\":1,\"font\":\"127,172,204\",\"outline\":\"48,90,138\"},{\"id\":7,\"grade\":\"Silver 4\",\"icon\":2,\"aiprobability\":0.22,\"upgrade\":0,\"font\":\"127,172,204\",\"outline\":\"48,90,138\"},{\"id\":8,\"grade\":\"Silver 3\",\"icon\":2,\"aiprobability\":0.24,\"upgrade\":0,\"font\":\"127,172,204\",\"outline\":\"48,90,138\"},{\"id\":9,\"grade\":\"Silver 2\",\"icon\":2,\"aiprobability\":0.26,\"upgrade\":0,\"font\":\"127,172,204\",\"outline\":\"48,90,138\"},{\"id\":10,\"grade\":\"Silver 1\",\"icon\":2,\"aiprobability\":0.28,\"upgrade\":0,\"font\":\"127,172,204\",\"outline\":\"48,90,138\"},{\"id\":11,\"grade\":\"Gold 5\",\"icon\":3,\"aiprobability\":0.3,\"upgrade\":1,\"font\":\"248,183,3\",\"outline\":\"160,74,11\"},{\"id\":12,\"grade\":\"Gold 4\",\"icon\":3,\"aiprobability\":0.32,\"upgrade\":0,\"font\":\"248,183,3\",\"outline\":\"160,74,11\"},{\"id\":13,\"grade\":\"Gold 3\",\"icon\":3,\"aiprobability\":0.34,\"upgrade\":0,\"font\":\"248,183,3\",\"outline\":\"160,74,11\"},{\"id\":14,\"grade\":\"Gold 2\",\"icon\":3,\"aiprobability\":0.36,\"upgrade\":0,\"font\":\"248,183,3\",\"outline\":\"160,74,11\"},{\"id\":15,\"grade\":\"Gold 1\",\"icon\":3,\"aiprobability\":0.38,\"upgrade\":0,\"font\":\"248,183,3\",\"outline\":\"160,74,11\"},{\"id\":16,\"grade\":\"Platinum5\",\"icon\":4,\"aiprobability\":0.4,\"upgrade\":1,\"font\":\"237,245,255\",\"outline\":\"79,92,160\"},{\"id\":17,\"grade\":\"Platinum4\",\"icon\":4,\"aiprobability\":0.42,\"upgrade\":0,\"font\":\"237,245,255\",\"outline\":\"79,92,160\"},{\"id\":18,\"grade\":\"Platinum3\",\"icon\":4,\"aiprobability\":0.44,\"upgrade\":0,\"font\":\"237,245,255\",\"outline\":\"79,92,160\"},{\"id\":19,\"grade\":\"Platinum2\",\"icon\":4,\"aiprobability\":0.46,\"upgrade\":0,\"font\":\"237,245,255\",\"outline\":\"79,92,160\"},{\"id\":20,\"grade\":\"Platinum1\",\"icon\":4,\"aiprobability\":0.48,\"upgrade\":0,\"font\":\"237,245,255\",\"outline\":\"79,92,160\"},{\"id\":21,\"grade\":\"Diamond 5\",\"icon\":5,\"aiprobability\":0.5,\"upgrade\":1,\"font\":\"1,196,252\",\"outline\":\"79,92,160\"},{\"id\":22,\"grade\":\"Diamond 4\",\"icon\":5,\"aiprobability\":0.52,\"upgrade\":0,\"font\":\"1,196,252\",\"outline\":\"79,92,160\"},{\"id\":23,\"grade\":\"Diamond 3\",\"icon\":5,\"aiprobability\":0.54,\"upgrade\":0,\"font\":\"1,196,252\",\"outline\":\"79,92,160\"},{\"id\":24,\"grade\":\"Diamond 2\",\"icon\":5,\"aiprobability\":0.56,\"upgrade\":0,\"font\":\"1,196,252\",\"outline\":\"79,92,160\"},{\"id\":25,\"grade\":\"Diamond 1\",\"icon\":5,\"aiprobability\":0.58,\"upgrade\":0,\"font\":\"1,196,252\",\"outline\":\"79,92,160\"},{\"id\":26,\"grade\":\"Master 5\",\"icon\":6,\"aiprobability\":0.6,\"upgrade\":1,\"font\":\"253,244,81\",\"outline\":\"229,102,18\"},{\"id\":27,\"grade\":\"Master 4\",\"icon\":6,\"aiprobability\":0.62,\"upgrade\":0,\"font\":\"253,244,81\",\"outline\":\"229,102,18\"},{\"id\":28,\"grade\":\"Master 3\",\"icon\":6,\"aiprobability\":0.64,\"upgrade\":0,\"font\":\"253,244,81\",\"outline\":\"229,102,18\"},{\"id\":29,\"grade\":\"Master 2\",\"icon\":6,\"aiprobability\":0.66,\"upgrade\":0,\"font\":\"253,244,81\",\"outline\":\"229,102,18\"},{\"id\":30,\"grade\":\"Master 1\",\"icon\":6,\"aiprobability\":0.68,\"upgrade\":0,\"font\":\"253,244,81\",\"outline\":\"229,102,18\"},{\"id\":31,\"grade\":\"Challenger5\",\"icon\":7,\"aiprobability\":0.7,\"upgrade\":1,\"font\":\"220,81,255\",\"outline\":\"133,35,170\"},{\"id\":32,\"grade\":\"Challenger4\",\"icon\":7,\"aiprobability\":0.72,\"upgrade\":0,\"font\":\"220,81,255\",\"outline\":\"133,35,170\"},{\"id\":33,\"grade\":\"Challenger3\",\"icon\":7,\"aiprobability\":0.74,\"upgrade\":0,\"font\":\"220,81,255\",\"outline\":\"133,35,170\"},{\"id\":34,\"grade\":\"Challenger2\",\"icon\":7,\"aiprobability\":0.76,\"upgrade\":0,\"font\":\"220,81,255\",\"outline\":\"133,35,170\"},{\"id\":35,\"grade\":\"Challenger1\",\"icon\":7,\"aiprobability\":0.78,\"upgrade\":0,\"font\":\"220,81,255\",\"outline\":\"133,35,170\"}]";
    /// <summary>
    /// Shared by all callers and null until LoadJson runs.
    /// </summary>
    public static CarLevelItem[] items = null;
    /// <summary>
    /// JsonUtility cannot read a top-level JSON array, so the array goes under an Items key and is
    /// read into this wrapper; the field name must match that key exactly.
    /// </summary>
    [Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
    public static void LoadJson()
    {
        // Later calls return at once, so the table is parsed only once and keeps the same array.
        if (items != null) return;
        items = FromJson<CarLevelItem>("{\"Items\":" + jsonContent + "}");
    }
    public static T[] FromJson<T>(string json)
    {
        return JsonUtility.FromJson<Wrapper<T>>(json).Items;
    }
    /// <summary>
    /// Linear scan by id; returns null when the table is not loaded or no entry has that id, for
    /// example 0 or 36.
    /// </summary>
    public static CarLevelItem GetCarLevel(int id)
    {
        if (items == null) return null;
        for (int i = 0; i < items.Length; i++)
            if (items[i].id == id) return items[i];
        return null;
    }
    public int LevelScore()
    {
        // Adds 15 per id above 1: id 1 gives 30, id 11 gives 180, id 35 gives 540; an id below 1
        // gives less than 30.
        return 30 + (id - 1) * 15;
    }
}
