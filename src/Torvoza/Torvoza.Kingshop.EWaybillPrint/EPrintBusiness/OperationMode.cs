/*
 * Print operation modes for EPrintBase.Print; only one is defined.
 */
namespace Torvoza.Kingshop.EWaybillPrint.EPrintBusiness
{
    public enum OperationMode
    {
        /// <summary>
        /// 打印并完成
        /// </summary>
        PrintViewWithFinish
    }
}
