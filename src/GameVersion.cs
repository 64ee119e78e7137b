/*
 * Plain holder of six strings; EncapsulateGameVersion.encapsulate fills all but version_no.
 */
using UnityEngine;

public class GameVersion {
    public string version_no;
    public string version_info;
    public string version_name;
    public string img_url;
    public string url;

    public string holidayType;
}
