/*
 * Reads and edits settings in Config\Knight.config under the application root, using
 * ConfigurationBase's Node lookup and UptNode call. The settings are a registered user name and
 * password, held in add elements keyed Author and AuthorPwd, and a MySQL connection string keyed
 * MySql.
 */
using System.Xml;
using System.IO;
using System.Configuration;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core
{
    public class Configuration : ConfigurationBase
    {
        /// <summary>
        /// 创建Config文件类对象——系统初始化调用
        /// </summary>
        public Configuration()
            : base(Path.Combine(StringUtility.GetAppRoot(), "Config\\Knight.config"))
        { }

        /// <summary>
        /// 创建Config文件类对象实例
        /// </summary>
        public static Configuration Instance
        {
            // Each read builds a new Configuration over the same file, so no instance is shared
            // between callers.
            get { return new Configuration(); }
        }

        #region "系统"

        /// <summary>
        /// 获取注册用户名
        /// </summary>
        /// <returns></returns>
        public string User()
        {

            // Unlike MySqlStr, there is no null check here: an add element keyed Author with a
            // value attribute must exist.
            return Node("add", "key", "Author").Attributes["value"].Value;
        }

        /// <summary>
        /// 获取注册密码
        /// </summary>
        /// <returns></returns>
        public string Pwd()
        {
            return Node("add", "key", "AuthorPwd").Attributes["value"].Value;
        }

        /// <summary>
        /// 修改注册用户名和密码
        /// </summary>
        /// <returns></returns>
        public bool UserInfo(string Name, string Pwd)
        {
            // Both attributes are changed before the single UptNode call.
            Node("add", "key", "Author").Attributes["value"].Value = Name;
            Node("add", "key", "AuthorPwd").Attributes["value"].Value = Pwd;
            UptNode();
            return true;
        }

        public string MySqlStr()
        {
            XmlNode xn = Node("add", "key", "MySql");
            if (xn == null)
            {
                return null;
            }
            else
            {
                return xn.Attributes["value"].Value;
            }
        }
        /// <summary>
        /// Looks the entry up by its name attribute rather than its key, and returns an empty
        /// string, not null, when it is missing.
        /// </summary>
        public string MySqlStr(string Nick)
        {
            XmlNode xn = Node("add", "name", Nick);
            if (xn == null)
            {
                return string.Empty;
            }
            else
            {
                return xn.Attributes["value"].Value;
            }
        }

        /// <summary>
        /// Example: (db1, u, p, 3306, main) gives Server=db1;User
        /// ID=u;Password=p;Port=3306;Database=; with the database always left empty.
        /// </summary>
        private static string MySqlConnStr = "Server={0};User ID={1};Password={2};Port={3};Database={4};";
        public bool MySqlStr(string Server, string Uid, string Pwd, int Port, string Nick)
        {
            XmlNode xn = Node("add", "key", "MySql");
            
            
            //修改
            if (xn != null)
            {
                // An existing MySql entry only has its value replaced and keeps its old name. Nick
                // is used only when a new element is appended under connectionString.
                xn.Attributes["value"].Value = string.Format(MySqlConnStr, Server, Uid, Pwd, Port, "");
            }
            //增加
            else
            {
                //增加一个节点
                XmlElement xe = XmlDoc.CreateElement("add");

                xe.SetAttribute("key", "MySql");
                xe.SetAttribute("name", Nick);
                xe.SetAttribute("value", string.Format(MySqlConnStr, Server, Uid, Pwd, Port, ""));

                Node("connectionString").AppendChild(xe);
            }
            UptNode();
            return true;
        }

        #endregion
    }
}
