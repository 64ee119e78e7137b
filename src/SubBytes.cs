/*
 * Measures and cuts strings by a width in which each UTF-16 char up to 255 counts 1 and every
 * higher char counts 2. CutByteString keeps the longest prefix whose width does not exceed len. It
 * uses the same weights that bytelenght uses to decide whether any cut is needed, so the loop
 * always reaches len before the string ends.
 */
using System;
using System.Text;
using UnityEngine;

public class SubBytes : MonoBehaviour
{
    /// <summary>
    /// 裁剪字节数
    /// </summary>
    /// <param name="str">需要裁剪的字符</param>
    /// <param name="len">长度</param>
    /// <returns></returns>
    public static string CutByteString(string str, int len)
    {
        string returnStr = string.Empty;
        // Null and empty input both return an empty string.
        if (string.IsNullOrEmpty(str))
        {
            return returnStr;
        }

        int strBytesLength = bytelenght(str); //获取字节长度
        int strLength = str.Length; //获取字符长度
        int tempLength = 0; //如果汉字转unicode小于255为1.其他为2
        int endIndex = 0;

        if (strBytesLength > len)
        {
            for (int i = 0; i < strLength; i++)
            {
                //单字节加1 
                if (Convert.ToInt32(str.ToCharArray()[i]) > 255)
                {
                    tempLength += 2;
                }
                else
                {
                    tempLength += 1;
                }

                // For "ab中文" with len 4 the running widths are 1, 2, 4, so the cut falls after 中
                // and gives "ab中". With len 3, 中 overshoots and gives "ab". A len of 0 or less
                // gives an empty string.
                if (tempLength > len)
                {
                    endIndex = i;
                    break;
                }
                else if (tempLength == len)
                {
                    endIndex = i + 1;
                    break;
                }
            }

            if (endIndex >= 0)
            {
                returnStr = str.Substring(0, endIndex);
            }
        }
        else
        {
            returnStr = str;
        }
        return returnStr;
    }

    /// <summary>
    /// 获取字节长度
    /// </summary>
    /// <param name="str">输入的字符串</param>
    /// <returns>字节长度</returns>
    public static int bytelenght(string str)
    {
        // UTF8Encoding.Unicode is the UTF-16 little-endian encoding, two bytes per char. The low
        // byte always counts 1, and the high byte counts 1 only when it is nonzero, that is, for
        // chars above 255.
        byte[] bytestr = System.Text.UTF8Encoding.Unicode.GetBytes(str);
        int length = 0;
        for (int i = 0; i < bytestr.GetLength(0); i++)
        {
            if (i % 2 == 0)
                length++;
            else
            {
                if (bytestr[i] > 0)
                    length++;
            }
        }
        return length;
    }
}
