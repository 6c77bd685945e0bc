/*
 * Converts an amount's absolute value to uppercase Chinese currency words: rounds to whole cents,
 * pairs each digit with a unit by its distance from the end, then regex-collapses zeros; 1.5 gives
 * "壹元伍角", 0 gives "零元整".
 */
using System;
using System.Text.RegularExpressions;

namespace Torvoza.KingShop.BLL
{
    /// <summary>
    /// 把小写金额转换成大写
    /// </summary>
    public  class NumToChinese
    {
        public static string ChangeChinese(double d)//大写金额
        {
            d = Math.Abs(d);
            string tt = ((ulong)Math.Round(d * 100)).ToString();//转换
            string u = "";
            string DX = "零壹贰叁肆伍陆柒捌玖拾";
            string DW = "分角元拾佰仟万拾佰仟亿拾佰仟万";
            for (int i = 0; i < tt.Length; i++)//循环转换
                u += DX[(int.Parse(tt[i].ToString()))].ToString() + DW[tt.Length - i - 1].ToString();//取出单位
            u = Regex.Replace(u, "零[拾佰仟角分]", "零");//零不带单位
            u = Regex.Replace(Regex.Replace(u, "零+", "零"), "零([亿万元])", "$1").Replace("亿万", "亿").TrimEnd('零');//连续的零合并为一个，亿、万、元前和末尾的零不写
            return u == "" ? "零元整" : u.EndsWith("元") ? u + "整" : u;
        }
    }
}
