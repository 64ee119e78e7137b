/*
 * Shared resource path prefixes and a version string. PRO_PATH is the only mutable value, and
 * GameMain sets it at startup to the current working directory.
 */
using UnityEngine;

public class GlobalConstant {

    public static string PRO_PATH;
    public const string VERSION_CODE = "1.6.5";

    public const string PREFABS_PATH = "prefabs/";
    public const string SWF_DRICTORY = "Project/bin/";
    public const string SOUND = "sounds/";
    public const string JSON_ARRAY = "json/";
    public const string FONT = "MyFonts/";
    public const string TUJIAN = "Project/bin/fish/";
    public const string EFFECT = "effects/";

}
