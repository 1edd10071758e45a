/*
 * String helpers. GetText wraps string.Format. ChineseTONumber swaps listed Chinese characters for
 * digits one character at a time. NumberToChinese turns a digit string into Chinese numeral text
 * with place units and group units.
 */
using System;
using UnityEngine;

/// <summary>
/// 字符类的操作工具类.
/// </summary>
/// 
public class StrUtil
{
    public static string GetText(string text, params object[] args)
    {
        // Like string.Format, this throws FormatException when text refers to an index beyond
        // args.
        return string.Format(text, args);
    }
    /// <summary>
    /// 中文数字转成阿拉伯数字
    /// </summary>
    /// <param name="chineseStr1"></param>
    /// <returns></returns>
    public static string ChineseTONumber(string chineseStr1)
    {
        string digitsStr = "1234567890";
        string chineseStr = "一二三四五六七八九十";
        char[] chinTon = chineseStr1.ToCharArray();
        for (int i = 0; i < chinTon.Length; i++)
        {
            // A character found in chineseStr is replaced by the digit at the same index in
            // digitsStr. Characters not in chineseStr are left unchanged.
            int x = chineseStr.IndexOf(chinTon[i]);
            if (x != -1)
            {
                chinTon[i] = digitsStr.ToCharArray()[x];
            }
        }
        digitsStr = null;
        chineseStr = null;
        return new string(chinTon);
    }
    /// <summary>
    /// NumberToChinese
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public static string NumberToChinese(string x)
    {
        string[] StrNumHan = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        string[] StrChnUnt = new string[] { "", "十", "百", "千" };
        string[] StrGroupUnt = new string[] { "", "万", "亿", "万亿" };
        string str = "";
        int ncur = 0;
        // The digits are split into groups of four counted from the right. r is the size of the
        // short leading group and nr the number of groups; "123456" gives r 2, nr 2 and groups
        // "12" and "3456".
        int r = x.Length % 4;
        int nr = 0;
        if (r > 0)
            nr = x.Length / 4 + 1;
        else
            nr = x.Length / 4;
        for (int i = nr; i > 0; i--)
        {
            int j = 4;
            if (i == nr && r != 0)
            {
                j = r;
            }
            string sGroup = x.Substring(ncur, j);
            int Gr = sGroup.Length;
            for (int g = 0; g < Gr; g++)
            {
                // Every character must be 0 to 9, otherwise Convert.ToInt32 throws. An empty
                // string skips the loop and returns ""; all zeros give 零.
                int n1 = Convert.ToInt32(sGroup.Substring(g, 1));
                if (n1 == 0)
                {
                    // A zero writes 零 only if the next digit in its group is non-zero and the text
                    // doesn't already end in 零. Runs of zeros therefore collapse and trailing
                    // zeros vanish; "1001" gives 一千零一.
                    if ((g < Gr - 1) && (Convert.ToInt32(sGroup.Substring(g + 1, 1)) > 0) && (!str.EndsWith(StrNumHan[n1])))
                    {
                        str += StrNumHan[n1];
                    }
                }
                else
                {
                    // A 1 in the tens place is written as the bare unit when it starts the text or
                    // follows 零, so "12" gives 十二, not 一十二.
                    if ((n1 != 1) || (!(str.EndsWith(StrNumHan[0]) | (str.Length == 0))) || (g != Gr - 2))
                    {
                        str += StrNumHan[n1];
                    }
                    str += StrChnUnt[Gr - g - 1];
                }
            }
            ncur += j;
            // An all-zero inner group gets no group unit, but the leading group always gets its
            // unit; "100000000" gives 一亿 with no 万.
            if (i < nr)
            {
                if (Convert.ToInt32(sGroup) != 0)
                    str += StrGroupUnt[i - 1];
            }
            else
            {
                str += StrGroupUnt[i - 1];
            }
        }
        return x.Length > 0 && str.Length == 0 ? StrNumHan[0] : str;
    }
}
