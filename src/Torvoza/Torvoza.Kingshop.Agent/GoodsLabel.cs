/*
 * Reads one goods label by its number and records each scan of a label against a bill line, each
 * as a single parameterized statement.
 */
using System.Data;
using Torvoza.Fgs.Agent;

namespace Torvoza.Kingshop.Agent
{
    public static class GoodsLabel
    {
        public static DataSet SelectByID(string labelNo)
        {
            // Long is quoted in backticks because LONG is a MySQL reserved word.
            return Generic.Query("SELECT LabelNo, Goods_No, ColorID, `Long`, Size, LabelStatus FROM GoodsLabel WHERE LabelNo = @p0", labelNo);
        }

        /// <summary>
        /// 记录单据扫描过的标签
        /// </summary>
        public static void SaveGoodsLabelBill(string labelNo, string billGoodsID, string accBillType)
        {
            Generic.Execute("INSERT INTO GoodsLabelBill (LabelNo, BillGoodsID, AccBillType) VALUES (@p0, @p1, @p2)", labelNo, billGoodsID, accBillType);
        }
    }
}
