/*
 * Loads an XML catalog embedded in the assembly and answers questions about one software item. The
 * item is the Item node looked up through the inherited Node method with attribute "ID" and the
 * given name. Callers can ask whether that node exists and read the text of its Soft.Uri,
 * Soft.Version, InstallType and InstallArguments children.
 */
using System;
using System.DirectoryServices;
using Cysafen.Knight.Core.Files;
using System.Windows.Forms;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core.SoftInstall
{
    public class EnvironmentSoftUtility : ConfigurationBase
    {        
        public EnvironmentSoftUtility()
        {
            var asm = global::System.Reflection.Assembly.GetExecutingAssembly();
            // The resource name must match the embedded name exactly. Otherwise the stream is null
            // and loading fails in the constructor.
            global::System.IO.Stream stream = asm.GetManifestResourceStream("Cysafen.Knight.Core.Config.SourceData.xml");

            global::System.Xml.XmlDocument doc = new global::System.Xml.XmlDocument();
            doc.Load(stream);
            XmlDoc = doc;
        }

        public bool NodeExist(string Name)
        {
            var node = GetNode(Name);
            return (node != null) ? true : false;
        }

        /// <summary>
        /// When no item matches, GetNode gives null and the child lookup throws on node.ChildNodes,
        /// so check NodeExist first for names that may be absent.
        /// </summary>
        public string ProductUrl(string Name)
        {
            var node = GetNode(Name);
            return GetChildNodeInnertext(node, "Soft.Uri");
        }

        public string ProductVersion(string Name)
        {
            var node = GetNode(Name);
            return GetChildNodeInnertext(node, "Soft.Version");
        }

        public string ProductType(string Name)
        {
            var node = GetNode(Name);
            return GetChildNodeInnertext(node, "InstallType");
        }

        public string ProductProperties(string Name)
        {
            var node = GetNode(Name);
            return GetChildNodeInnertext(node, "InstallArguments");
        }        

        private string GetChildNodeInnertext(global::System.Xml.XmlNode node, string nodeName)
        {
            // Only direct children are searched, with a case-sensitive name match, and the first
            // match wins. A missing child yields an empty string rather than null.
            foreach (global::System.Xml.XmlNode n in node.ChildNodes)
            {
                if (n.Name == nodeName)
                    return n.InnerText;
            }
            return string.Empty;
        }

        private global::System.Xml.XmlNode GetNode(string Name)
        {
            return this.Node("Item", "ID", Name);
        }
    }
}
