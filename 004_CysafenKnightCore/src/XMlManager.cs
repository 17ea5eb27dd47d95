/*
 * Keeps scheduled plan records in an XML file whose path is given to the constructor, and keeps
 * site entries in a separate SiteManger.xml config file. Each instance method loads the whole plan
 * file into a fresh XmlDocument, edits it in memory and saves it back, so no state is cached
 * between calls. AddPlan appends one myplan element under the root. DeletePlan removes plans by
 * their ISBN timestamp, and deletePlanByGenre removes them by genre. The static members resolve
 * SiteManagerPath on every access; AddSiteManger and ReadSiteManager create the file with an empty
 * SiteConfig root when it is absent.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;

namespace Cysafen.Knight.Core
{
    public class XMlManager
    {
        /// <summary>
        /// Path of the plan XML file, which every instance method reloads and rewrites in full.
        /// </summary>
        private string filepath;
        public XMlManager(string path)
        {
            filepath = path;
        }

        /// <summary>
        /// Optional values daysot, daytime, starttime, endtime and end are skipped when null.
        /// cycsot must be exactly "day", "week" or "month" (case-sensitive); any other value leaves
        /// frequency empty. Detail is ignored for "day".
        /// </summary>
        public  void AddPlan(string name,string cycsot,string cycle,string detail ,string daysot, string daytime, string starttime, string endtime,string start,string end,string command,string mark )
        {
            //创建xml操作对象
            XmlDocument xmldoc = new XmlDocument();
            // Seeds a missing file with a declaration and an empty root so the Load below finds a
            // document element to append to.
            if (!File.Exists(filepath))
            {
                File.AppendAllText(filepath, @"<?xml version=""1.0"" encoding=""utf-8""?><root></root>", Encoding.UTF8);
            }
            //直接加载xml文件
            xmldoc.Load(filepath);
            //得到文档的根元素
            XmlNode xmlelem = xmldoc.DocumentElement;
            //创建<myplan>元素
            XmlElement myplan = xmldoc.CreateElement("myplan");
            //设置元素的属性值genre，同时为<myplan>绑定一个自定义属性
            myplan.SetAttribute("genre", name);
            // Stores the creation time as text in the current culture's format; DeletePlan matches
            // this exact string.
            myplan.SetAttribute("ISBN", Convert.ToString(DateTime.Now));
            //创建<name>元素
            XmlElement name_node = xmldoc.CreateElement("name");
            //设置元素的值
            name_node.InnerText = name;
            //将<name>元素作为<myplan>元素的子元素添加到<myplan>中
            myplan.AppendChild(name_node);
            //创建<frequency>元素
            XmlElement fre = xmldoc.CreateElement("frequency");
            // Child order inside myplan follows the append order: name, frequency, daytime, start,
            // end, runfunc, mark.
            myplan.AppendChild(fre);

            // For example, cycsot "week", cycle "2" and detail "Mon" give
            // <frequency><cycsort>week</cycsort><week><cycle>2</cycle><detail>Mon</detail></week></frequency>.
            if (cycsot == "day")
            {
                XmlElement cycsort = xmldoc.CreateElement("cycsort");
                cycsort.InnerText = cycsot;
                fre.AppendChild(cycsort);
                XmlElement day = xmldoc.CreateElement("day");
                fre.AppendChild(day);
                XmlElement cy = xmldoc.CreateElement("cycle");
                cy.InnerText = cycle;
                day.AppendChild(cy);
            }
            if (cycsot == "week")
            {
                XmlElement cycsort = xmldoc.CreateElement("cycsort");
                cycsort.InnerText = cycsot;
                fre.AppendChild(cycsort);
                XmlElement day =  xmldoc.CreateElement("week");
                fre.AppendChild(day);
                XmlElement cy = xmldoc.CreateElement("cycle");
                cy.InnerText = cycle;
                day.AppendChild(cy);
                XmlElement de = xmldoc.CreateElement("detail");
                de.InnerText = detail;
                day.AppendChild(de);
            }
            if (cycsot == "month")
            {
                XmlElement cycsort = xmldoc.CreateElement("cycsort");
                cycsort.InnerText = cycsot;
                fre.AppendChild(cycsort);
                XmlElement month = xmldoc.CreateElement("month");
                fre.AppendChild(month);
                // For months, the cycle argument is stored under listmonth rather than cycle, so
                // readers must look for that name.
                XmlElement cy = xmldoc.CreateElement("listmonth");
                cy.InnerText = cycle;
                month.AppendChild(cy);
                XmlElement de = xmldoc.CreateElement("detail");
                de.InnerText = detail;
                month.AppendChild(de);
            }
            //创建<daytime>元素
            XmlElement Daytime = xmldoc.CreateElement("daytime");
            // Daytime is appended even when all four optional values are null, which leaves an
            // empty element.
            myplan.AppendChild(Daytime);
            if (daysot != null)
            {
                // Inside daytime, the names cycsort and detail are reused to hold daysot and
                // daytime.
                XmlElement day = xmldoc.CreateElement("cycsort");
                day.InnerText = daysot;
                Daytime.AppendChild(day);
            }
            if (daytime != null)
            {
                XmlElement days = xmldoc.CreateElement("detail");
                days.InnerText = daytime;
               Daytime.AppendChild(days);
            }
            if (starttime != null)
            {
                XmlElement sta = xmldoc.CreateElement("starttime");
                sta.InnerText = starttime;
                Daytime.AppendChild(sta);
            }
            if (endtime != null)
            {
                XmlElement sta = xmldoc.CreateElement("endtime");
                sta.InnerText = endtime;
                Daytime.AppendChild(sta);
            }
            // Unlike end, start is appended unconditionally.
            XmlElement Start = xmldoc.CreateElement("start");
            Start.InnerText = start;
            myplan.AppendChild(Start);
            if (end != null)
            {
                XmlElement End = xmldoc.CreateElement("end");
                End.InnerText =end;
                myplan.AppendChild(End);
            }
            //创建<runfunc>元素
            XmlElement run = xmldoc.CreateElement("runfunc");
            run.InnerText = command;
            myplan.AppendChild(run);
            //创建<mark>元素
            XmlElement marks = xmldoc.CreateElement("mark");
            marks.InnerText = mark;
            myplan.AppendChild(marks);
            //将<myplan>元素作为根元素的子节点添加到文档中
          xmlelem.AppendChild(myplan);
            //保存xml文档，也就是保存对xml文档的修改
            xmldoc.Save(filepath);
        }

        /// <summary>
        /// Removes root children whose ISBN attribute equals the argument, compared as an exact
        /// string. The argument must therefore be the timestamp text as AddPlan stored it.
        /// </summary>
        public   void DeletePlan(string ElementName)
        {
            //新建文档操作对象
            XmlDocument xmldoc = new XmlDocument();
            //加载文件
             xmldoc.Load(filepath);
            //获取根元素
            XmlNode root = xmldoc.DocumentElement;
           
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement element = (XmlElement)node;

                if (element.GetAttribute("ISBN") == ElementName)
                {
                    element.RemoveAttribute("ISBN");

                    root.RemoveChild(node);
                }
            }


            //保存修改
           xmldoc.Save(filepath);

        }
        //显示所有已计划的任务
      
           public  void ShowPlans( )
            {
                // Writes the InnerText of each child of each plan with no separator, so values run
                // together. Nested frequency and daytime children appear as their concatenated
                // text.
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(filepath);
                //获取根节点
                XmlNode root = xmldoc.SelectSingleNode("root");
                //获取所有子节点
                XmlNodeList nodeList = root.ChildNodes;
                foreach (XmlNode node in nodeList)
                {
                    XmlElement element = (XmlElement)node;
                    //获取所有的计划节点
                    XmlNodeList plans = element.ChildNodes;

                    foreach (XmlNode n in plans)
                    {
                        Console.Write(n.InnerText);
                    }
                }

            }


           /// <summary>
           /// Deletes every plan whose genre attribute, which AddPlan sets to the plan name, equals
           /// the argument.
           /// </summary>
           public void deletePlanByGenre(string ElementName)
           {
               XmlDocument doc = new XmlDocument();
               doc.Load(filepath);

              
               XmlNode root = doc.DocumentElement;

               // Walking backwards keeps indices valid, because removing child i only shifts
               // siblings after it. Example: with children A, B, C where B and C match, i=2
               // removes C, i=1 removes B, and i=0 checks A.
               for (int i = root.ChildNodes.Count - 1; i >= 0; i--)
               {
                   XmlNode node = root.ChildNodes[i];
                   XmlElement element = (XmlElement)node;

                   if (element.GetAttribute("genre") == ElementName)
                   {
                       element.RemoveAttribute("genre");

                       root.RemoveChild(node);
                   }
               }
              

               doc.Save(filepath);
           }


           #region 站点管理

           /// <summary>
           /// 设置文件名加载全部路径
           /// </summary>
           public static string SiteManagerPath
           {
               get
               {
                  // Recomputed on each access, relative to the application root.
                  return Path.Combine(Common.StringUtility.GetAppRoot(), @"Config\SiteManger.xml");

               }
           }





           /// <summary>
           /// 添加站点管理
           /// </summary>
           /// <param name="Time"></param>
           /// <param name="SiteName"></param>
           /// <param name="SiteUrl"></param>
           public static void AddSiteManger(string Time, string SiteName, string SiteUrl)
           {
               // A missing file is first saved with just the SiteConfig root, then saved again
               // after the append.
               XmlDocument doc = null;
               if (File.Exists(SiteManagerPath))
               {
                   doc = new XmlDocument();
                   doc.Load(SiteManagerPath);
               }
               else
               {
                   doc = new XmlDocument();
                   doc.InnerXml = "<SiteConfig></SiteConfig>";
                   doc.Save(SiteManagerPath);
               }

               XmlNode selectSingleNode = doc.SelectSingleNode("/SiteConfig");
               // Each call adds a new entry, with no check for an existing SiteName, so repeated
               // names produce duplicate entries.
               XmlElement element = doc.CreateElement("SiteManger");
               // Values are kept as attributes, for example <SiteManger Time="t" SiteName="a"
               // SiteUrl="u" />.
               element.SetAttribute("Time", Time);
               element.SetAttribute("SiteName", SiteName);
               element.SetAttribute("SiteUrl", SiteUrl);
               selectSingleNode.AppendChild(element);
               doc.Save(SiteManagerPath);
           }






           /// <summary>
           /// 读取SiteManger.xml文件，找到相应<SiteManger>元素 站点管理
           /// </summary>
           /// <returns></returns>
           public static string ReadSiteManager()
           {
               // Returns the whole file as an XML string. When the file is missing, it is created
               // and the result is just the empty SiteConfig root.
               XmlDocument doc = new XmlDocument();
               if (File.Exists(SiteManagerPath))
               {
                   doc.Load(SiteManagerPath);
               }
               else
               {
                   doc.InnerXml = "<SiteConfig></SiteConfig>";
                   //只保存站点配置
                   doc.Save(SiteManagerPath);
               }
               return doc.InnerXml;
           }

           /// <summary>
           /// 加载设置站点管理
           /// </summary>
           /// <param name="Time"></param>
           /// <param name="SiteName"></param>
           /// <param name="SiteUrl"></param>
           /// <param name="UISiteName"></param>
           public static void ReadSiteManger(ref string Time, ref string SiteName, ref string SiteUrl, string UISiteName)
           {
               XmlDocument doc = new XmlDocument();
               if (File.Exists(SiteManagerPath))
               {
                   doc.Load(SiteManagerPath);
                   XmlNode selectSingleNode = doc.SelectSingleNode("/SiteConfig/SiteManger[@SiteName='" + SiteName + "']");
                   if (selectSingleNode != null)
                   {
                       // Entries written by AddSiteManger always carry Time, SiteName and SiteUrl,
                       // so these indexers find each attribute.
                       Time = selectSingleNode.Attributes["Time"].Value;
                       SiteName = selectSingleNode.Attributes["SiteName"].Value;
                       SiteUrl = selectSingleNode.Attributes["SiteUrl"].Value;
                   }
               }
           }

           #endregion
    }
}
