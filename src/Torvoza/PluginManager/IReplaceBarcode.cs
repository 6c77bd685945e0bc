/*
 * Plugin contract that maps a scanned barcode to a goods barcode.
 */
namespace PluginManager
{
    /// <summary>
    /// 条码替换插件：扫描的条码换成货品条码，空为不处理
    /// </summary>
    public interface IReplaceBarcode
    {
        string ReplaceBarcode(string barcode);
    }
}
