namespace Torvoza.Core
{
    /// <summary>
    /// 主程序菜单加载的功能窗体
    /// </summary>
    public interface IPlugin
    {
    }
}
