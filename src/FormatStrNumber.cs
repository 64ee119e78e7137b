/*
 * Left-pads an integer's decimal text with zeros to formatLength characters, so format(5, 42)
 * gives "00042".
 */
using System;
using System.Text;

public class FormatStrNumber
{
    public static string format(int formatLength, int value)
    {
        StringBuilder sb = new StringBuilder();
        Int32 valueLength = value.ToString().Length;
        // A value whose text is already that long or longer gets no padding, since the loop count
        // is then zero or negative.
        formatLength -= valueLength;

        for (int i = 0; i < formatLength; i++)
        {
            sb.Append("0");
        }

        sb.Append(value);

        return sb.ToString();
    }
}
