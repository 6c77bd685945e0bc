/*
 * Creates an instance of the first concrete class in a DLL of the Plugins folder, under the
 * program's base directory, that implements the named interface; a missing folder or no match
 * gives null.
 */
using System;
using System.IO;
using System.Reflection;

namespace PluginManager
{
    /// <summary>
    /// 插件：程序目录下 Plugins 文件夹中的程序集
    /// </summary>
    public class PluginManager
    {
        /// <summary>
        /// 第一个实现名为 interfaceName 的接口的插件类的实例，没有时为 null
        /// </summary>
        public object GetPluginFunction(string interfaceName)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins");
            if (!Directory.Exists(folder)) return null;
            // Files and types are tried in the order GetFiles and GetTypes return them; a DLL that
            // cannot be loaded or reflected throws out of this method.
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
                foreach (Type type in Assembly.LoadFrom(file).GetTypes())
                    if (type.IsClass && !type.IsAbstract && type.GetInterface(interfaceName) != null)
                        return Activator.CreateInstance(type);
            return null;
        }
    }
}
