/*
 * Loads an XML configuration file into XmlDoc and finds elements by tag name, or by tag name plus
 * an attribute value. Subclasses change the returned nodes in place and then call UptNode to save
 * the whole document back to the loaded path.
 */
using System.Xml;

namespace Cysafen.Knight.Core.Common
{
    /// <summary>
    /// XML配置文件基类：载入文件，按元素名（和属性值）查找节点，修改后由UptNode写回文件
    /// </summary>
    public class ConfigurationBase
    {
        /// <summary>
        /// Only the path constructor sets this field. UptNode saves to it, so a subclass built with
        /// the parameterless constructor has no file path to save to.
        /// </summary>
        private string _FilePath;

        /// <summary>
        /// 由子类自行设置XmlDoc
        /// </summary>
        public ConfigurationBase()
        { }

        /// <summary>
        /// 载入filePath的XML文件
        /// </summary>
        public ConfigurationBase(string filePath)
        {
            _FilePath = filePath;
            XmlDoc = new XmlDocument();
            XmlDoc.Load(filePath);
        }

        /// <summary>
        /// 配置文档
        /// </summary>
        protected XmlDocument XmlDoc { get; set; }

        /// <summary>
        /// 第一个名为name的元素，没有时返回null
        /// </summary>
        protected XmlNode Node(string name)
        {
            // Indexing an empty XmlNodeList returns null instead of throwing, so an absent element
            // gives null.
            return XmlDoc.GetElementsByTagName(name)[0];
        }

        /// <summary>
        /// 第一个名为name且属性attribute的值为value的元素，没有时返回null
        /// </summary>
        protected XmlNode Node(string name, string attribute, string value)
        {
            foreach (XmlNode node in XmlDoc.GetElementsByTagName(name))
            {
                // Elements without the attribute are skipped. The value comparison is ordinal and
                // case-sensitive, so "Site" does not match "site".
                if (node.Attributes[attribute] != null && node.Attributes[attribute].Value == value)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// 把修改写回配置文件
        /// </summary>
        protected void UptNode()
        {
            XmlDoc.Save(_FilePath);
        }
    }
}
