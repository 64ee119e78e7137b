/*
 * Looks up localized strings from the string JSON resource, keyed first by "<index>" or "<label>"
 * and then by the current language code, and fills {0}..{n} placeholders. init must run first.
 * Until then, or on any failure, lookups return a "<key:N/A>" marker instead of throwing.
 */
using System;
using UnityEngine;
using SimpleJSON;
public class I18N
{
	/// <summary>
	/// Selects which language entry each lookup reads. Changing it affects only later text calls.
	/// </summary>
	public static string language = LanguageType.EN_US;
    public static JSONClass _jsonData;

	/// <summary>
	/// Private, so the class is used only through its static members.
	/// </summary>
	private I18N()
	{
	}

	public static void init()
	{
		_jsonData = JSON.Parse(Resources.Load("json/string").ToString()).AsObject;
	}

    /// <summary>
    /// 获取文字
    /// </summary>
	/// <param name="index">文字索引</param>	
    /// <param name="replaces">替换{0} .... {n}</param>
    /// <returns>返回替换后文字</returns>
    public static string text(int index,params string[] replaces)
    {
        try
        {
            string res = (string)_jsonData[("<" + index + ">")][language];
            // Placeholders are replaced in argument order; e.g. entry "{0} got {1}" with "Red","5"
            // gives "Red got 5". A "{1}" inside the first argument would also be replaced by the
            // next step.
            for (int i = 0; i < replaces.Length; i++)
            {
                res = res.Replace("{" + i + "}", replaces[i]);
            }
            return res;
        }
        catch (Exception)
        {
            return "<" + index + ":N/A>";
        }
    }

    public static string text(string label,params string[] replaces)
	{
		try
		{
			string res = (string)_jsonData["<" + label + ">"][language];
			for(int i = 0;i < replaces.Length;i++)
			{
				res = res.Replace("{" + i + "}", replaces[i]);
			}
			return res;
		}
		catch (Exception)
		{
            return "<" + label + ":N/A>";
		}
	}

}


public class LanguageType
{
    public const string ZH_CN = "zh_CN";
    public const string ZH_TW = "zh_TW";
    public const string EN_US = "en_US";
    public const string ZH_HK = "zh_HK";

    public const string ZH_CN_LANGUAGE = "zh-CN";
    public const string ZH_TW_LANGUAGE = "zh-TW";
    public const string ZH_HK_LANGUAGE = "zh-HK";
}
