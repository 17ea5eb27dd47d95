/*
 * Appends one SiteDatabase element, holding database type, name, user and password, to Site.xml in
 * the current working directory. When the file is absent, it is first created with an empty
 * SiteConfig root.
 */
using System.IO;
using System.Xml;

using Cysafen.Knight.Entity;

namespace Cysafen.Knight.Core.Database
{
    public class xmlDoc
    {
        public static bool CreXmlDoc(DatabaseType type, string dbName, string dbUser, string dbPwd)
        {
            WebSiteInfo info = new WebSiteInfo();
            XmlDocument doc = null;

            if (File.Exists("Site.xml"))
            {
                doc = new XmlDocument();
                doc.Load("Site.xml");
            }
            else
            {
                doc = new XmlDocument();
                doc.InnerXml = "<SiteConfig></SiteConfig>";
                doc.Save("Site.xml");
            }


            XmlNode root = doc.SelectSingleNode("/SiteConfig");

            // Each call adds a new element and never replaces an earlier one, so two calls leave
            // two SiteDatabase entries under the root.
            XmlElement siteDbElement = doc.CreateElement("SiteDatabase");
            siteDbElement.SetAttribute("SiteName", info.Name);
            siteDbElement.SetAttribute("DbType", type.ToString());
            siteDbElement.SetAttribute("DbName", dbName);
            siteDbElement.SetAttribute("DbUser", dbUser);
            siteDbElement.SetAttribute("DbPwd", dbPwd);          

            root.AppendChild(siteDbElement);
            doc.Save("Site.xml");

            // The method returns true whenever it finishes. Load or save failures surface as
            // exceptions instead.
            return true;
        }
    }
}
