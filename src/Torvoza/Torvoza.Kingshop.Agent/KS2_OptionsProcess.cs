/*
 * Reads one named option of a customer from KS2_Options; a missing row or a NULL Data value gives
 * an empty string.
 */
using Torvoza.Common;
using Torvoza.Fgs.Agent;

namespace Torvoza.Kingshop.Agent
{
    public static class KS2_OptionsProcess
    {
        /// <summary>
        /// 客户的选项值，没有设置时为空
        /// </summary>
        public static string GetOptionsData(string customerID, string name)
        {
            return ConvertService.ConvertToString(Generic.Scalar("SELECT Data FROM KS2_Options WHERE KSCustomer_ID = @p0 AND Name = @p1", customerID, name));
        }
    }
}
