/*
 * Formats amounts for display. ToWan switches to whole units of 万 above a threshold set by type,
 * dropping the remainder. ShowFieldGold either groups digits with commas or shortens to 萬, 亿 or
 * the fixed text 土豪.
 */
using UnityEngine;

/// <summary>
/// 数字类操作工具类.
/// </summary>
public class NumberUtil {
    
    public static string ToWan(long num, int type = 1)
    {
        if(type == 3) //金币输入的地方
        {
            // Type 3 switches at 1,000,000, type 1 at 100,000 and any other type at 10,000. For
            // example, 123456 with type 1 gives 12万. Negative numbers always print in full.
            if (num < 1000000) return num.ToString();
            else return (num / 10000) + StrUtil.GetText("万");
        }
        else if(type == 1)//金币显示的地方
        {
            if (num < 100000) return num.ToString();
            else return (num / 10000) + StrUtil.GetText("万");
        }
        else 
        {
            if (num < 10000) return num.ToString();
            else return (num / 10000) + StrUtil.GetText("万");
        }
    }
    public static string ShowFieldGold(long num, bool detail = true)
    {
        if (detail)
            return num.ToString("###,###,###,##0");
        else
        {
            if (num < 10000)
                return num.ToString();
            else if (num < 100000000)
                return (num / 10000).ToString() + "萬";
            else if (num < 1000000000000)
                return (num / 100000000).ToString() + "亿";
            else
                return "土豪";
        }
    }
}
