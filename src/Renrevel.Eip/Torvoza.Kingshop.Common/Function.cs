/*
 * Generates sequences of numbers from a starting number. GetTransportNo returns one successor by
 * incrementing the trailing digit run at fixed width. CreateN and CreateEMS return lists that step
 * a fixed-width digit counter upward and recompute a check digit per entry, CreateN from the
 * previous entry's last digit and CreateEMS from a weighted sum modulo 11.
 */
using System;
using System.Collections.Generic;

namespace Torvoza.KingShop.BLL
{
    public class Function
    {
        public static string GetTransportNo(string startTransportNo)
        {
            string endTransportNo = "";
            string startNo = "", endNo = "";
            int intNoLength = 0;
            Int64 intNum = 0;

            char[] NoChar = startTransportNo.ToCharArray();
            int TransportNoLength = startTransportNo.Length;

            // Collects the trailing run of digits and its length; input ending in a non-digit
            // leaves endNo empty, and Convert.ToInt64 then throws FormatException.
            for (int i = NoChar.Length - 1; i >= 0; i--)
            {
                if (NoChar[i] >= '0' && NoChar[i] <= '9')
                {
                    endNo = NoChar[i].ToString() + endNo;
                    intNoLength = intNoLength + 1;
                }
                else
                {
                    break;
                }
            }
            startNo = startTransportNo.Substring(0, TransportNoLength - intNoLength);

            intNum = Convert.ToInt64(endNo) + 1;
            // Padding then keeping the last intNoLength characters preserves width: "AB0099" gives
            // 100, tail "0100", result "AB0100"; "X99" wraps to "X00".
            string strTempNo = "000000000000" + intNum;
            endTransportNo = startNo + strTempNo.Substring(strTempNo.Length - intNoLength);

            return endTransportNo;
        }


        public static List<string> CreateN(string ShunFengNo, int num)
        {
            List<string> NoList = new List<string>();
            // The first 11 characters are the counter; input needs at least 12 digits, since
            // character 12 is read as the previous check digit.
            string preFix = ShunFengNo.Substring(0, 11);
            NoList.Add(ShunFengNo);
            string nextNo;


            string strPostNo = ShunFengNo;
            // Runs num - 1 times because the input is the first entry; num of 0 or 1 returns only
            // the input.
            for (int i = 0; i < num - 1; i++)
            {
                nextNo = (long.Parse(preFix) + 1).ToString();

                int c1 = int.Parse(strPostNo.Substring(0, 1));
                int c2 = int.Parse(strPostNo.Substring(1, 1));
                int c3 = int.Parse(strPostNo.Substring(2, 1));
                int c4 = int.Parse(strPostNo.Substring(3, 1));
                int c5 = int.Parse(strPostNo.Substring(4, 1));
                int c6 = int.Parse(strPostNo.Substring(5, 1));
                int c7 = int.Parse(strPostNo.Substring(6, 1));
                int c8 = int.Parse(strPostNo.Substring(7, 1));
                int c9 = int.Parse(strPostNo.Substring(8, 1));
                int c10 = int.Parse(strPostNo.Substring(9, 1));
                int c11 = int.Parse(strPostNo.Substring(10, 1));
                int c12 = int.Parse(strPostNo.Substring(11, 1));

                // Restores leading zeros lost by long.Parse: counter "00000000009" becomes "10",
                // then "00000000010".
                if (preFix.Length > nextNo.Length)
                {
                    for (int k = 0; k < preFix.Length - nextNo.Length; k++)
                    {
                        nextNo = "0" + nextNo;
                    }
                }

                int c1A = int.Parse(nextNo.Substring(0, 1));
                int c2A = int.Parse(nextNo.Substring(1, 1));
                int c3A = int.Parse(nextNo.Substring(2, 1));
                int c4A = int.Parse(nextNo.Substring(3, 1));
                int c5A = int.Parse(nextNo.Substring(4, 1));
                int c6A = int.Parse(nextNo.Substring(5, 1));
                int c7A = int.Parse(nextNo.Substring(6, 1));
                int c8A = int.Parse(nextNo.Substring(7, 1));
                int c9A = int.Parse(nextNo.Substring(8, 1));
                int c10A = int.Parse(nextNo.Substring(9, 1));
                int c11A = int.Parse(nextNo.Substring(10, 1));

                int c12A;

                // New last digit is the previous last digit minus an offset, modulo 10: 8 if the
                // ninth digit rose by one from odd, 7 if from even, else 5 when the old tenth is 3
                // or 6 and eleventh is 9, 4 when only the eleventh is 9, otherwise 1. Example:
                // "123456780011" steps to "123456780020".
                if (c9A - c9 == 1 && c9 % 2 == 1)
                {
                    if (c12 - 8 >= 0) c12A = c12 - 8;
                    else c12A = c12 - 8 + 10;
                }
                else if (c9A - c9 == 1 && c9 % 2 == 0)
                {
                    if (c12 - 7 >= 0) c12A = c12 - 7;
                    else c12A = c12 - 7 + 10;
                }
                else
                {
                    if ((c10 == 3 || c10 == 6) && c11 == 9)
                    {
                        if (c12 - 5 >= 0) c12A = c12 - 5;
                        else c12A = c12 - 5 + 10;
                    }
                    else if (c11 == 9)
                    {
                        if (c12 - 4 >= 0) c12A = c12 - 4;
                        else c12A = c12 - 4 + 10;
                    }
                    else
                    {
                        if (c12 - 1 >= 0) c12A = c12 - 1;
                        else c12A = c12 - 1 + 10;
                    }
                }
                NoList.Add(nextNo + c12A.ToString());
                strPostNo = nextNo + c12A.ToString();
                preFix = (long.Parse(preFix) + 1).ToString().PadLeft(11, '0');
            }
            return NoList;
        }

        /// <summary>
        /// 生成EMS号
        /// </summary>
        /// <param name="EMSNo">EMS初始号</param>
        /// <param name="num">增加数量</param>
        /// <returns>生成的EMS</returns>
        public static List<string> CreateEMS(string EMSNo, int num)
        {
            List<string> NoList = new List<string>();
            // Splits into a two-character prefix, an 8-digit serial at positions 2 to 9, a check
            // digit at position 10, and a suffix after it.
            string preFix = EMSNo.Substring(0, 2);
            string middle = EMSNo.Substring(2, 8);
            int k;

            int c1;
            int c2;
            int c3;
            int c4;
            int c5;
            int c6;
            int c7;
            int c8;


            int sum;



            // Runs num times from the input serial, so the first entry is the input with its check
            // digit recomputed.
            for (int i = 0; i < num; i++)
            {
                c1 = int.Parse(middle.Substring(0, 1));
                c2 = int.Parse(middle.Substring(1, 1));
                c3 = int.Parse(middle.Substring(2, 1));
                c4 = int.Parse(middle.Substring(3, 1));
                c5 = int.Parse(middle.Substring(4, 1));
                c6 = int.Parse(middle.Substring(5, 1));
                c7 = int.Parse(middle.Substring(6, 1));
                c8 = int.Parse(middle.Substring(7, 1));



                sum = 8 * c1 + 6 * c2 + 4 * c3 + 2 * c4 + 3 * c5 + 5 * c6 + 9 * c7 + 7 * c8;
                // Serial "00000001" gives sum 7 and digit 4; "00000000" gives 11, mapped to 5.
                k = 11 - sum % 11;
                if (k == 10) k = 0;
                if (k == 11) k = 5;
                string str = preFix + middle;
                // The input's character at position 10 is replaced by k, and its suffix from
                // position 11 is copied to every entry.
                NoList.Add(str + k + EMSNo.Substring(str.Length + 1, EMSNo.Length - (str.Length + 1)));
                middle = (long.Parse(middle) + 1).ToString().PadLeft(8, '0');
            }
            return NoList;
        }
    }
}
