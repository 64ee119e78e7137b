/*
 * Swaps a label's bitmap font for one from the MyFonts folder, and picks a language code for
 * community use.
 */
using UnityEngine;

public class ChangeFontTool
{
    public static void change(UILabel label, string path)
    {
        // The path is relative to MyFonts, so "Title" loads "MyFonts/Title".
        label.bitmapFont = UILayer.getFont("MyFonts/" + path);
    }
}

public class CommunitySDK
{
    public static void init()
    {
        string language = "";
        if (I18N.language.Equals("zh_TW"))
        {
            language = "zh_CN";
        }
        else
        {
            language = I18N.language;
        }
        language.Replace("_", "-");
    }

    public static void toCommunity()
    {
    }
}
