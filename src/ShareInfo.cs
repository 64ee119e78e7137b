/*
 * Holds two static, writable share settings: an integer and an image path.
 */
using UnityEngine;

public class ShareInfo
{
    public static int textLabel1 = 1037;
    public static string img_path = "";
}
