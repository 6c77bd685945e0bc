using System;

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
            return u;
        }
    }
}
