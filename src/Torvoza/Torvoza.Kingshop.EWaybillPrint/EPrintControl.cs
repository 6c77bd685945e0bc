/*
 * Creates the printer for a logistics company; eTypeExpress is eType as text, so 2 gives "2".
 */
namespace Torvoza.Kingshop.EWaybillPrint
{
    public class EPrintControl
    {
        /// <summary>
        /// 物流公司的电子面单打印；eTypeExpress 为所用的面单类型
        /// </summary>
        public EPrintBase CreatePrint(int eType, string logisticsID, string logisticsName, out string eTypeExpress)
        {
            eTypeExpress = eType.ToString();
            return new EPrintBase(logisticsName);
        }
    }
}
