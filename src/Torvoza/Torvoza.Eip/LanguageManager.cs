/*
 * Looks up UI text in Language.xml, rereading the file on each call, from Text elements matched on
 * their Section and Key attributes. GetLanguage falls back to the key itself. GridViewSetCaption
 * captions grid columns and can hide the uncaptioned ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Eip
{
    /// <summary>
    /// 界面文字，取自程序目录下的 Language.xml
    /// </summary>
    public static class LanguageManager
    {
        public static string GetLanguage(string section, string key)
        {
            return Find(Load(), section, key) ?? key;
        }

        /// <summary>
        /// 列标题取自 fields，其次取自语言文件；hideNoCaption 时隐藏两处都没有标题的列
        /// </summary>
        public static void GridViewSetCaption(GridView view, string section, Dictionary<string, string> fields, bool hideNoCaption)
        {
            XmlDocument language = Load();
            foreach (GridColumn column in view.Columns)
            {
                string caption;
                // A field present in fields wins even when its value is null, and that null then
                // counts as no caption without the file being consulted.
                if (!fields.TryGetValue(column.FieldName, out caption))
                    caption = Find(language, section, column.FieldName);
                if (caption != null)
                    column.Caption = caption;
                // Example: with hideNoCaption true, a column with no caption from either source
                // keeps its old caption and is hidden; with false, every column is made visible.
                column.Visible = caption != null || !hideNoCaption;
            }
        }

        private static XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.xml"));
            return doc;
        }

        private static string Find(XmlDocument language, string section, string key)
        {
            XmlNode node = language.SelectSingleNode(string.Format("/Language/Text[@Section='{0}' and @Key='{1}']", section, key));
            return node?.Attributes["Value"].Value;
        }
    }
}
