/*
 * Manages an Apache installation on Windows by editing its text configuration: the main
 * conf\httpd.conf and a virtual-hosts file under conf\extra\, which GetInstance creates empty if
 * it is missing. Most operations read a whole file through FileOpt, find directives with regular
 * expressions that expect a "\n" before a line and a "\r" at its end, replace the matched text,
 * and write the file back. GetConfigurationValueByNodeName turns a matched directive into its
 * value, and ChangeSitePathToUsable switches paths between Apache's forward slashes and Windows
 * backslashes. Site operations locate a <VirtualHost> block by its ServerName, and pausing a site
 * comments out each of its lines with '#'. The install directory is a static field shared by every
 * instance, so it must be set before any other call.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using System.Collections;
using System.Management;

using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Core.Files;
using Cysafen.Knight.Core.Security;
using Cysafen.Knight.Core.WebComponent;
using Cysafen.Knight.Entity;

namespace Cysafen.Knight.Core.WebComponent
{
	/// <summary>
	/// Apache类
	/// </summary>
	internal class ApacheManager : WebSvrSites
	{

		/// <summary>
		/// apache完整目录
		/// </summary>
		private static string _installDir = string.Empty;
		/// <summary>
		/// Relative paths appended to _installDir, which always ends in a backslash. Together they
		/// give conf\extra\httpd-vhosts.conf for site blocks and conf\httpd.conf for server-wide
		/// settings.
		/// </summary>
		private static readonly string _apacheCustomHost = @"conf\extra\";
		private static readonly string _apacheVHosts = @"httpd-vhosts.conf";
		private static readonly string _apacheConf = @"conf\httpd.conf";
		/** 站点节点 */
		private static readonly string _webNodePattern = @"#?(<VirtualHost[\s]+(((\d+\.\d+\.\d+\.)\d+)|(\*))\:[\d]+>)[\S\s]+?#?</VirtualHost>";

		/** 空白站点配置项*/
		private static readonly string _apacheSiteDomain = @"\n#?[\s]+ServerAlias[\s]+[\S ]+\r";
		/// <summary>
		/// Each directive pattern needs a "\n" before the line and a "\r" at its end, so it matches
		/// only CRLF-terminated lines. The optional '#' also lets it match lines inside a paused
		/// site block.
		/// </summary>
		private static readonly string _apacheSiteRoot = @"\n#?[\s]+DocumentRoot[\s]+[\S ]+\r";
		private static readonly string _apacheSiteDefDoc = @"\n[ ]*DirectoryIndex.*\r";
		private static readonly string _apacheSiteName = @"\n#?[\s]+ServerName[\s]+[\S]+\r";
		private static readonly string _apacheSiteLog = @"\n#?[\s]+ErrorLog[\s]+[\S ]+\r";
		/// <summary>
		/// Matches a VirtualHost opening tag bound to an IPv4 address or "*", such as
		/// "&lt;VirtualHost *:8080&gt;\r". SiteInfo reads the port from the digits just before
		/// '&gt;'.
		/// </summary>
		private static readonly string _apacheSitePort = @"#?<VirtualHost[\s]+(((\d+\.\d+\.\d+\.)\d+)|(\*))\:[\d]+>\r";
		private static readonly string _apacheDefPort = @"\nListen[ ]+\d+\r";

		/// <summary>
		/// Single shared instance. GetInstance creates it lazily, using lockObj with a second null
		/// check so that concurrent first calls build it only once.
		/// </summary>
		private static ApacheManager instance = null;
		private static readonly object lockObj = new object();

		/// <summary>
		/// 指定安装路径的实例，第一次调用
		/// </summary>
		/// <param name="ApacheFullPath"></param>
		/// <returns></returns>
        [Obsolete]
        public ApacheManager(string ApacheFullPath){
            // Normalizes the path to end in a backslash and writes it to the static field, which
            // changes the directory used by every existing instance. It then creates conf\extra
            // and an empty vhosts file if they are missing.
            _installDir = ApacheFullPath.EndsWith("\\") ? ApacheFullPath : (ApacheFullPath + "\\");

			if (!Directory.Exists(_installDir + _apacheCustomHost))
			{
				Directory.CreateDirectory(_installDir + _apacheCustomHost);
			}
			if (!File.Exists(_installDir + _apacheCustomHost + _apacheVHosts))
			{
                File.Create(_installDir + _apacheCustomHost + _apacheVHosts).Close();
			}
        }


        /// <summary>
        /// Rejects a null or empty path with ArgumentNullException. The path is stored on every
        /// call, even when the instance already exists, so a later call with another path redirects
        /// all file operations of the existing instance.
        /// </summary>
        public static ApacheManager GetInstance(string ApacheFullPath)
        {
            if (String.IsNullOrEmpty(ApacheFullPath))
            {
                throw new ArgumentNullException("ApacheFullPath", "Service does not exist!");
            }

            _installDir = ApacheFullPath.EndsWith("\\") ? ApacheFullPath : (ApacheFullPath + "\\");
            if (instance == null)
            {
                lock (lockObj)
                {
                    if (instance == null)
                    {
                        if (!Directory.Exists(_installDir + _apacheCustomHost))
                        {
                            Directory.CreateDirectory(_installDir + _apacheCustomHost);
                        }
                        if (!File.Exists(_installDir + _apacheCustomHost + _apacheVHosts))
                        {
                            File.Create(_installDir + _apacheCustomHost + _apacheVHosts).Close();
                        }

                        // The folder and file creation above runs only when the instance is first
                        // built. Later calls with a new path do not create them.
                        instance = new ApacheManager();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Does no setup itself. An instance built directly works on whatever _installDir a
        /// previous call stored.
        /// </summary>
        public ApacheManager() {

        }

		/// <summary>
		/// 编辑绑定端口
		/// </summary>
		/// <param name="Port">端口</param>
		/// <returns>True为成功</returns>
		public bool SvrPortEdt(int Port)
		{
			// Only the first Listen line changes. Every copy of the old port's digits inside that
			// line is replaced, and then every identical copy of the line in the file is replaced.
			// Example: "\nListen 80\r" with Port 8080 becomes "\nListen 8080\r". When no Listen
			// line exists, the file is written back unchanged and true is still returned. Any
			// exception is logged and gives false.
			try
			{
				//Apache的主配置文件
				FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
				string tmp = fc.ReadAll();

				//获取Listen
				Match mc = Regex.Match(tmp, _apacheDefPort);
				if (mc.Success)
				{
					// The match "\nListen 80\r" is trimmed to "Listen 80" and split on spaces. The
					// token "Listen" is dropped, which leaves "80".
					string oldPort = GetConfigurationValueByNodeName(mc, "Listen");
					//新的端节点部分
					string NewPortSection = mc.Value.Replace(oldPort, Port.ToString());

					//全部配置里替换新的端口配置
					tmp = tmp.Replace(mc.Value, NewPortSection);
				}

				fc.WriteFile(tmp);
				return true;
			}
			catch (Exception ex)
			{
				Logs log = new Logs();
				log.WriteLog(LogFile.Error, "On edit service port error:" + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// 获取服务器监听端口
		/// </summary>
		/// <returns></returns>
		public int SvrPort()
		{
			// Reads only the first Listen line. It falls back to 80 when httpd.conf has none.
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
			string tmp = fc.ReadAll();

			Match mc = Regex.Match(tmp, _apacheDefPort);
			if (mc.Success)
			{
				return Int32.Parse(GetConfigurationValueByNodeName(mc, "Listen"));
			}
			else
			{
				return 80;
			}
		}

		/// <summary>
		/// 获取服务器监听端口列表
		/// </summary>
		/// <returns></returns>
		public IList<int> SvrPortList()
		{
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
			string tmp = fc.ReadAll();

			// Returns every bare Listen port in file order, keeping duplicates. The list is empty
			// when no Listen line matches.
			MatchCollection mcc = Regex.Matches(tmp, _apacheDefPort);
			IList<int> listenPorts = new List<int>();
			if (mcc.Count > 0)
			{
				foreach (Match mc in mcc)
				{
					listenPorts.Add(Int32.Parse(GetConfigurationValueByNodeName(mc, "Listen")));
				}
			}

			return listenPorts;
		}

		/// <summary>
		/// 修改服务器默认文档
		/// </summary>
		/// <param name="DefPage"></param>
		/// <returns></returns>
		public bool SvrDefDocEdt(string DefPage)
		{
			try
			{
				//Apache的主配置文件
				FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
				string tmp = fc.ReadAll();

				// Throws ArgumentException for a value containing CR, LF or a double quote. The
				// catch below turns this into a logged false before anything is written.
				EnsureConfigValue(DefPage);

				//获取文档节点
				Match mc = Regex.Match(tmp, _apacheSiteDefDoc);
				if (mc.Success)
				{
					// The first unindented or space-indented DirectoryIndex line in httpd.conf is
					// used. For "  DirectoryIndex index.html index.php", the value is "index.html
					// index.php", and that text inside the line is replaced by DefPage.
					string oldHeader = GetConfigurationValueByNodeName(mc, "DirectoryIndex");
					//新的默认文档节点
					string NewSitePortSection = mc.Value.Replace(oldHeader, DefPage.ToString());

					//全部配置里替换新的默认文档配置
					tmp = tmp.Replace(mc.Value, NewSitePortSection);
				}

				fc.WriteFile(tmp);
				return true;
			}
			catch (Exception ex)
			{
				Logs log = new Logs();
				log.WriteLog(LogFile.Error, "On edit server default document error:" + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// 附加一个端口
		/// </summary>
		/// <param name="port"></param>
		/// <returns></returns>
		public bool AppendPort(int port)
		{
			// Appends a Listen line directly after the first existing one. Without any Listen line
			// it writes nothing and returns false. It does not check whether the port is already
			// listed; WebSiteCrt does that before calling it.
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
			string tmp = fc.ReadAll();

			//获取Listen节点
			Match mc = Regex.Match(tmp, _apacheDefPort);
			if (mc.Success)
			{
				string oldPorts = mc.Value;

				// Example: "\nListen 80\r" becomes "\nListen 80\r\nListen 8081\r". The "\n" that
				// followed the old line in the file still follows, so the CRLF line structure is
				// kept.
				string NewPorts = mc.Value + "\nListen " + port.ToString() + "\r";
				tmp = tmp.Replace(oldPorts, NewPorts);

				fc.WriteFile(tmp);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 获取服务器默认文档
		/// </summary>
		/// <returns></returns>
		public string GetDefDoc()
		{
			// Returns the value of the first DirectoryIndex line in httpd.conf, or an empty string
			// when there is none.
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
			string tmp = fc.ReadAll();

			Match mc = Regex.Match(tmp, _apacheSiteDefDoc);
			if (mc.Success)
			{
				return GetConfigurationValueByNodeName(mc, "DirectoryIndex");
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// 创建WEB站点
		/// </summary>
		/// <param name="site">站点信息类</param>
		/// <returns>是否成功</returns>
		public bool WebSiteCrt(WebSiteInfo site)
		{
			//反斜转正斜
			site.SiteDir = ChangeSitePathToUsable(site.SiteDir, true);
			// The conversion to forward slashes is stored back into the caller's WebSiteInfo
			// object.
			site.SiteLogDir = ChangeSitePathToUsable(site.SiteLogDir, true);

			//确定端口侦听
			IList<int> portList = SvrPortList();
			if (!portList.Contains(site.Port))
			{
				// Makes sure httpd.conf listens on the site's port before the site block is
				// written to the vhosts file.
				AppendPort(site.Port);
			}

			try
			{
				//生成配置节点
				string siteNode = WebSiteNode(site);

				FileOpt fc = FileOpt.GetInstance(_installDir + _apacheCustomHost + _apacheVHosts);

				fc.WriteFile(siteNode, true);
				return true;
			}
			catch (Exception ex)
			{
				Logs log = new Logs();
				log.WriteLog(LogFile.Error, "On create web site error:" + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// 删除站点配置
		/// </summary>
		/// <param name="name">站点名</param>
		/// <returns>是否成功</returns>
		public bool WebSiteDel(string name)
		{
			try
			{
				// Gets an empty string when no block has this ServerName. String.Replace then
				// throws on an empty search value, so an unknown site is logged and gives false.
				// The "\r\n" written before the block stays in the file, because the block match
				// starts at the tag.
				string siteNode = WebSiteNode(name);

				FileOpt fc = FileOpt.GetInstance(_installDir + _apacheCustomHost + _apacheVHosts);

				string tmp = fc.ReadAll();
				tmp = tmp.Replace(siteNode, "");

				fc.WriteFile(tmp);

				return true;
			}
			catch (Exception ex)
			{
				Logs log = new Logs();
				log.WriteLog(LogFile.Error, "On delete web site error:" + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// 编辑站点
		/// </summary>
		/// <param name="site">站点类</param>
		/// <param name="oldName">待改的站点名</param>
		/// <returns>是否成功</returns>
		public bool WebSiteEdt(WebSiteInfo site, string oldName)
		{
			try
			{

				// As in WebSiteDel, an unknown oldName leads to an empty search string, and
				// Replace throws, giving false. httpd.conf is not changed here, so the new block's
				// port must already have a Listen line.
				string siteNode = WebSiteNode(oldName);

				FileOpt fc = FileOpt.GetInstance(_installDir + _apacheCustomHost + _apacheVHosts);

				string tmp = fc.ReadAll();

				//反斜变正斜
				site.SiteDir = site.SiteDir.Replace("\\", "/");
				site.SiteLogDir = site.SiteLogDir.Replace("\\", "/");

				// The rebuilt block starts with "\r\n". It replaces only the matched block text.
				string newSiteNode = WebSiteNode(site);
				tmp = tmp.Replace(siteNode, newSiteNode);

				fc.WriteFile(tmp);
				return true;
			}
			catch (Exception ex)
			{
				Logs log = new Logs();
				log.WriteLog(LogFile.Error, "On edit web site error:" + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// 启动或暂停站点
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="isRun"></param>
		/// <returns></returns>
		public bool WebSiteStatus(string Name, bool isRun)
		{
			try
			{
				// An unknown name fails in Replace as in WebSiteDel and returns false.
				string siteNode = WebSiteNode(Name);

				FileOpt fc = FileOpt.GetInstance(_installDir + _apacheCustomHost + _apacheVHosts);

				string tmp = fc.ReadAll();
				string newSiteNode = string.Empty;
				if (isRun)
				{//启动
					// Resuming removes every '#' in the block, including any inside values,
					// however many times the block was paused.
					newSiteNode = siteNode.Replace("#", "");
				}
				else
				{//暂停
					// Pausing puts '#' at the start and after every "\n". For example,
					// "<VirtualHost *:80>\r\n  ServerName a\r\n</VirtualHost>" becomes
					// "#<VirtualHost *:80>\r\n#  ServerName a\r\n#</VirtualHost>". The optional
					// '#' in the patterns keeps paused blocks findable.
					newSiteNode = "#" + siteNode.Replace("\n", "\n#");
				}
				tmp = tmp.Replace(siteNode, newSiteNode);

				fc.WriteFile(tmp);
				return true;
			}
			catch (Exception ex)
			{
				Logs log = new Logs();
				log.WriteLog(LogFile.Error, "On change web site state error:" + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// 站点列表
		/// </summary>
		/// <returns>站点名称</returns>
		public ArrayList Sites()
		{
			//站点列表
			ArrayList siteList = new ArrayList();

			// Includes both active and paused blocks. A block whose ServerName line does not match
			// adds an empty string, because a failed Match has an empty Value.
			MatchCollection mcc = WebSites();
			if (mcc.Count > 0)
			{
				foreach (Match mc in mcc)
				{
					Match mcdomain = Regex.Match(mc.Value, _apacheSiteName);
					string siteName = GetConfigurationValueByNodeName(mcdomain, "ServerName");
					siteList.Add(siteName);
				}
			}
			return siteList;
		}

		/// <summary>
		/// 获取站点详细信息
		/// </summary>
		/// <param name="Name">站点名称</param>
		/// <returns>站点信息</returns>
		public WebSiteInfo SiteInfo(string Name)
		{
			WebSiteInfo site = null;

			// Returns null when no block has this name. Each field below is set only if its
			// directive is found in the block.
			string siteNode = this.WebSiteNode(Name);
			if (!String.IsNullOrEmpty(siteNode))
			{
				site = new WebSiteInfo();

				Match mc = null;
				string tmpValue = string.Empty;

				mc = Regex.Match(siteNode, _apacheSiteDomain, RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{

					site.Domain = GetConfigurationValueByNodeName(mc, "ServerAlias");

					//去除DefDoc配置项
					if (!String.IsNullOrEmpty(site.Domain))
					{
						// Cuts the alias at any "DirectoryIndex" text that follows on the same
						// line.
						site.Domain = site.Domain.IndexOf("DirectoryIndex") > -1 ? site.Domain.Substring(0, site.Domain.IndexOf("DirectoryIndex")) : site.Domain;
					}
				}

				mc = Regex.Match(siteNode, _apacheSiteRoot, RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					tmpValue = GetConfigurationValueByNodeName(mc, "DocumentRoot");
					// Converts stored paths back to backslashes. An ErrorLog value such as
					// "D:/logs/a.com-error.log" becomes "D:\logs\a.com-error.log", which
					// WebSiteNode recognizes later through its "-error.log" ending.
					site.SiteDir = ChangeSitePathToUsable(tmpValue, false);
				}

				mc = Regex.Match(siteNode, _apacheSiteDefDoc, RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					site.DefDoc = GetConfigurationValueByNodeName(mc, "DirectoryIndex");
				}

				mc = Regex.Match(siteNode, _apacheSiteName, RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					site.Name = GetConfigurationValueByNodeName(mc, "ServerName");
				}

				mc = Regex.Match(siteNode, _apacheSiteLog, RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					tmpValue = GetConfigurationValueByNodeName(mc, "ErrorLog");
					site.SiteLogDir = ChangeSitePathToUsable(tmpValue, false);
				}

				mc = Regex.Match(siteNode, _apacheSitePort, RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					//分割出端口号
					tmpValue = Regex.Match(mc.Value, @"\d+(?=>)", RegexOptions.Compiled | RegexOptions.IgnoreCase).Value;
					site.Port = Int32.Parse(tmpValue);
				}

				// A block counts as stopped when it starts with '#', the form WebSiteStatus gives
				// to paused sites.
				site.SiteStatus = siteNode.StartsWith("#") ? false : true;
			}
			return site;
		}

		/// <summary>
		/// 站点是否存在
		/// </summary>
		/// <param name="Name">站点名</param>
		/// <returns>存在与否</returns>
		public bool SiteExist(string Name)
		{
			// Comparison is exact and case-sensitive against the ServerName values listed by
			// Sites.
			ArrayList sites = Sites();

			//站点已存在
			if (sites.Contains(Name))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 检测是否支持Php
		/// </summary>
		/// <returns>为True及物理路径</returns>
		public bool ExistPhp(out string PhpPath)
		{
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
			string tmp = fc.ReadAll();

			// Two detection paths: a module line (php5_module) or a CGI setup made of a
			// ScriptAlias /php/ line plus an Action line naming php-cgi.exe. Each path succeeds
			// only if the resolved file exists on disk.
			string PhpModulePattern = @"\n[ ]*LoadModule php5_module .*\r";
			string PhpSAPIPattern = @"\n[ ]*ScriptAlias[ ]*/php/.*""\r";
			string PhpBinPattern = "\n[ ]*Action[ ]*application/x-httpd-php[ ]*\"[ /\\S]*php-cgi.exe\"\r";

			Match mc = Regex.Match(tmp, PhpModulePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
			string phpBinPath = string.Empty;
			 //是否安装了Php模块
			if (mc.Success)
			{
				// For "LoadModule php5_module \"C:/php/php5apache2_2.dll\"", the value is
				// "php5_module C:/php/php5apache2_2.dll". Removing the module name, converting
				// slashes and trimming gives "C:\php\php5apache2_2.dll", the path returned on
				// success.
				phpBinPath = GetConfigurationValueByNodeName(mc, "LoadModule");
				phpBinPath = ChangeSitePathToUsable(phpBinPath.Replace("php5_module", ""), false).Trim();
				if (File.Exists(phpBinPath))
				{
					PhpPath = phpBinPath.Trim();
					return true;
				}
				else
				{
					PhpPath = string.Empty;
					return false;
				}
			}
			//安装了SAPI
			else
			{
				mc = Regex.Match(tmp, PhpSAPIPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					//匹配程序的真实目录
					Match mcBin = Regex.Match(tmp, PhpBinPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
					if (mcBin.Success)
					{
						string biner = GetConfigurationValueByNodeName(mc, "ScriptAlias");
						biner = ChangeSitePathToUsable(biner.Replace("/php/", ""), false);
						string etc = GetConfigurationValueByNodeName(mcBin, "Action");
						etc = ChangeSitePathToUsable(etc.Replace("application/x-httpd-php", ""), false);
						// Combines the directory from the ScriptAlias value with the file name
						// after the last backslash in the Action value.
						phpBinPath = biner + etc.Substring(etc.LastIndexOf("\\") + 1); ;
						if (File.Exists(phpBinPath))
						{
							PhpPath = phpBinPath.Trim();
							return true;
						}
						else
						{
							PhpPath = string.Empty;
							return false;
						}
					}
				}
				else
				{
					PhpPath = string.Empty;
					return false;
				}
			}
			// Reached when a ScriptAlias /php/ line exists but no matching Action line does.
			PhpPath = string.Empty;
			return false;
		}

		/// <summary>
		/// 不支持PHP
		/// </summary>
		/// <returns></returns>
		public bool DisablePhp()
		{
			// Removes the first php5_module LoadModule line and the first PHPInidir line, whether
			// they are commented or not. Only unindented lines match. It returns true even when
			// neither line is found.
			try
			{
				FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
				string tmp = fc.ReadAll();

				Match mc = Regex.Match(tmp, "\\n#?LoadModule php5_module.*\\r", RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					tmp = tmp.Replace(mc.Value, "");
				}

				mc = Regex.Match(tmp, "\\n#?PHPInidir.*\\r", RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					tmp = tmp.Replace(mc.Value, "");
				}

				fc.WriteFile(tmp);

				return true;
			}
			catch (Exception ex)
			{
				Logs log = new Logs();
				log.WriteLog(LogFile.Error, "On disable php error:" + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// 支持Php
		/// </summary>
		/// <param name="PhpDir">Php目录</param>
		/// <returns>成功</returns>
		public bool SupportPhp(string PhpDir)
		{
			// The PHP directory is converted to forward slashes and given a trailing "/", so
			// "C:\php" becomes "C:/php/". The module path is then built by appending
			// "php5apache2_2.dll".
			PhpDir = ChangeSitePathToUsable(PhpDir, true);
			PhpDir = StringUtility.StringEndWith(PhpDir, "/"); //with tail delim

			try
			{
				EnsureConfigValue(PhpDir);

				FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
				string tmp = fc.ReadAll();

				Match mc = Regex.Match(tmp, "\\n#?LoadModule php5_module.*\\r", RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					// An existing module line is rewritten, and the PHPInidir line is updated only
					// in this branch.
					tmp = tmp.Replace(mc.Value, string.Format("\nLoadModule php5_module {0}php5apache2_2.dll\r", PhpDir));
					mc = Regex.Match(tmp, "\\n#?PHPInidir.*\\r", RegexOptions.Compiled | RegexOptions.IgnoreCase);
					if (mc.Success)
					{
						tmp = tmp.Replace(mc.Value, string.Format("\nPHPInidir \"{0}\"\r", PhpDir));
					}
				}
				else
				{
					// Without a module line, the module and PHPInidir lines are inserted after the
					// last LoadModule line. If httpd.conf has no LoadModule line at all, neither
					// is added.
					MatchCollection mcc = Regex.Matches(tmp, "\\n#?LoadModule.*\\r", RegexOptions.Compiled | RegexOptions.IgnoreCase);
					if (mcc.Count > 0)
					{
						string oldString = mcc[mcc.Count - 1].Value;
						tmp = tmp.Replace(oldString, string.Format("{0}\nLoadModule php5_module \"{1}php5apache2_2.dll\"\r\nPHPInidir \"{2}\"\r", oldString, PhpDir, PhpDir));
					}
				}

				//支持该类型文档并替换原有的值
				mc = Regex.Match(tmp, "<IfModule mime_module>[\\S\\s]*?</IfModule>", RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (mc.Success)
				{
					// The mime_module block is split on CRLF. Its last element is the closing tag
					// line, so each missing AddType line is inserted just before it.
					string[] oldArray = mc.Value.Split(new string[] { "\r\n" }, StringSplitOptions.None);
					List<String> newArray = new List<string>(oldArray);

					if (mc.Value.IndexOf("AddType application/x-httpd-php .php", StringComparison.CurrentCultureIgnoreCase) < 0)
					{
						newArray.Insert(newArray.Count - 1, "    AddType application/x-httpd-php .php");
					}
					if (mc.Value.IndexOf("AddType application/x-httpd-php .html", StringComparison.CurrentCultureIgnoreCase) < 0)
					{
						newArray.Insert(newArray.Count - 1, "    AddType application/x-httpd-php .html");
					}
					if (mc.Value.IndexOf("AddType application/x-httpd-php .txt", StringComparison.CurrentCultureIgnoreCase) < 0)
					{
						newArray.Insert(newArray.Count - 1, "    AddType application/x-httpd-php .txt");
					}
					tmp = tmp.Replace(mc.Value, string.Join("\r\n", newArray.ToArray()));
				}

				// An Include line for the vhosts file ("Include conf/extra/httpd-vhosts.conf") is
				// added at the end of the text on every call, whatever the file already contains.
				fc.WriteFile(string.Format("{0}\r\nInclude {1}{2}\r\n", tmp, ChangeSitePathToUsable(_apacheCustomHost, true), _apacheVHosts));

				//向php.ini模板配置扩展模块路径
				PhpManager pm = new PhpManager(PhpDir);
				pm.InitExtPath();
                pm.ConfigPHP();

				return true;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// 是否支持URL重写
		/// </summary>
		/// <returns>为True表示已开启</returns>
		public bool RewriteExist()
		{
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
			string tmp = fc.ReadAll();

			string RewritePattern = @"\n#?LoadModule rewrite_module.*\r";


			Match mc = Regex.Match(tmp, RewritePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
			//是否安装了Rewrite模块
			if (mc.Success)
			{
				// Only the first rewrite_module line counts, and it must not be indented. Trim
				// removes the surrounding "\n" and "\r", so a leading '#' means the module is
				// disabled.
				string tailString = mc.Value.Trim();
				if (tailString.StartsWith("#"))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 是否支持URL重写C#语言实现
		/// </summary>
		/// <param name="isopen"></param>
		/// <param name="sitePath"></param>
		/// <returns></returns>
		public static bool SupportReWrite(bool isopen, string sitePath)
		{
			try
			{
				// Static, so it relies on _installDir stored by an earlier GetInstance call. It
				// copies httpd.conf line by line into a .tmp file, toggling the '#' on the
				// rewrite_module line, then replaces the original with the copy.
				string filePath = _installDir;
				if (!filePath.EndsWith("\\")) filePath += "\\";
				string tempFileName = filePath + "conf\\httpd.conf";
				Regex regConsec = new Regex("^#LoadModule rewrite_module");
				Regex regSear = new Regex("LoadModule rewrite_module");
				Regex regFind = new Regex("^LoadModule rewrite_module");
				FileStream file = new FileStream(tempFileName, FileMode.Open, FileAccess.ReadWrite);
				StreamReader sr = new StreamReader(file);                                     //读文本文件
				FileStream file2 = new FileStream(tempFileName + ".tmp", FileMode.Create, FileAccess.Write);//对应上面txt输出流
				StreamWriter sw = new StreamWriter(file2);

				string temp = sr.ReadLine();
				string temp1;
				while (temp != null)
				{
					temp1 = temp.Trim();
					if (regSear.IsMatch(temp1))
					{
						if (isopen)
						{
							if (regConsec.IsMatch(temp1))
							{
								// A toggled line is written trimmed, and the next line is read at
								// once. That next line is then written by the shared WriteLine
								// below without being tested. Lines already in the wanted state
								// are copied unchanged.
								temp1 = temp1.Substring(1);
								sw.WriteLine(temp1);
								temp = sr.ReadLine();
							}
						}
						else
						{
							if (regFind.IsMatch(temp1))
							{

								temp1 = "#" + temp1;
								sw.WriteLine(temp1);
								temp = sr.ReadLine();
							}
						}
					}
					sw.WriteLine(temp);
					temp = sr.ReadLine();
				}
				sr.Close();
				file.Close();
				sw.Close();
				file2.Close();
				// Creates an empty .htaccess in the site folder if none exists, whichever way the
				// module was toggled.
				if (!File.Exists(sitePath + "\\.htaccess"))
				{
					File.WriteAllText(sitePath + "\\.htaccess", string.Empty);
				}
				// The original is deleted before the temporary copy is renamed into its place. Any
				// exception along the way returns false.
				File.Delete(tempFileName);
				File.Move(tempFileName + ".tmp", tempFileName);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 是否支持URL重写
		/// </summary>
		/// <param name="isEnable"></param>
		/// <returns></returns>
		public bool RewriteEnable(bool isEnable)
		{
			// Toggles the first unindented rewrite_module line. It returns true without writing
			// when the line is already in the wanted state, and false when no such line exists.
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
			string tmp = fc.ReadAll();

			string RewritePattern = @"\n#?LoadModule rewrite_module.*\r";

			Match mc = Regex.Match(tmp, RewritePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
			//是否安装了Rewrite模块
			if (mc.Success)
			{
				string tailString = mc.Value.Trim();
				//开启
				if (isEnable)
				{
					if (tailString.StartsWith("#"))
					{
						// The line is rebuilt as "\n" plus the trimmed text plus "\r". Every
						// identical copy in the file is replaced.
						tmp = tmp.Replace(mc.Value, string.Format("\n{0}\r", tailString.Substring(1)));
					}
					else
					{
						return true;
					}
				}
				//关闭
				else
				{
					if (tailString.StartsWith("#"))
					{
						return true;
					}
					else
					{
						tmp = tmp.Replace(mc.Value, string.Format("\n#{0}\r", tailString));
					}
				}
				fc.WriteFile(tmp);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 添加虚拟目录
		/// </summary>
		/// <param name="vDir">物理目录</param>
		/// <param name="Name">目录名</param>
		/// <returns>是否成功</returns>
		public bool DefvDirCrt(string vDir, string Name)
		{
			// Unlike most editing methods, this has no catch. ArgumentException from
			// VirtualSection for a bad value reaches the caller, and otherwise the result is
			// always true.
			vDir = ChangeSitePathToUsable(vDir, true);
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);

			fc.WriteFile(VirtualSection(vDir, Name), true);

			return true;
		}

		/// <summary>
		/// 虚拟目录路径
		/// </summary>
		/// <param name="name">虚拟目录名称</param>
		/// <returns>虚拟目录路径</returns>
		public string DefvDirPath(string name)
		{
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
			string tmp = fc.ReadAll();
			return VirtualDirPath(name, tmp);
		}
		/// <summary>
		/// 虚拟目录是否存在
		/// </summary>
		/// <param name="name">虚拟目录名称</param>
		/// <returns>是否存在</returns>
		public bool DefvDirExist(string name)
		{
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheConf);
			string tmp = fc.ReadAll();
			return VirtualDirExist(name, tmp);
		}

		/// <summary>
		/// 重置默认目录和CGI目录
		/// </summary>
		/// <returns></returns>
		public bool ResetApacheCgibinPath()
		{
			Match mc = null;

			string oldRoot = string.Empty; string newRoot = string.Empty;
			string appRoot = ChangeSitePathToUsable(_installDir, true);

			//修改apache服务器中cgi-bin目录和网站根目录
			FileOpt fc = FileOpt.GetInstance(Path.Combine(appRoot, _apacheConf));
			string tmp = fc.ReadAll();

			// The new root keeps appRoot's trailing slash. "\nServerRoot \"C:/old\"\r" with
			// install path C:\Apache\ becomes "\nServerRoot \"C:/Apache/\"\r". Each step below
			// works on the text already changed by the previous ones and touches only the first
			// match.
			mc = Regex.Match(tmp, @"\nServerRoot.*\r");
			if (mc.Success)
			{
				oldRoot = GetConfigurationValueByNodeName(mc, "ServerRoot");
				newRoot = mc.Value.Replace(oldRoot, appRoot);
				tmp = tmp.Replace(mc.Value, newRoot);
			}
			mc = Regex.Match(tmp, "\n<Directory.*/htdocs\">\r");
			if (mc.Success)
			{
				oldRoot = GetConfigurationValueByNodeName(mc, "<Directory").Replace(">", "");
				newRoot = mc.Value.Replace(oldRoot, string.Format("{0}htdocs", appRoot));
				tmp = tmp.Replace(mc.Value, newRoot);
			}
			mc = Regex.Match(tmp, @"\n[\s]*ScriptAlias /cgi-bin/.*\r");
			if (mc.Success)
			{
				// For "ScriptAlias /cgi-bin/ \"C:/old/cgi-bin/\"", the value is "/cgi-bin/
				// C:/old/cgi-bin/". Removing both "/cgi-bin/" copies and trimming leaves "C:/old",
				// so "C:/old/cgi-bin/" is replaced by the new root's cgi-bin path.
				oldRoot = GetConfigurationValueByNodeName(mc, "ScriptAlias").Replace("/cgi-bin/", "").Trim();
				newRoot = mc.Value.Replace(oldRoot + "/cgi-bin/", string.Format("{0}cgi-bin/", appRoot));
				tmp = tmp.Replace(mc.Value, newRoot);
			}
			mc = Regex.Match(tmp, "\n<Directory.*/cgi-bin\">\r");
			if (mc.Success)
			{
				oldRoot = GetConfigurationValueByNodeName(mc, "<Directory").Replace(">", "");
				newRoot = mc.Value.Replace(oldRoot, string.Format("{0}cgi-bin", appRoot));
				tmp = tmp.Replace(mc.Value, newRoot);
			}
			fc.WriteFile(tmp);

			return true;
		}


		/// <summary>
		/// 开启Apache的Gzip压缩
		/// </summary>
		/// <returns>成功</returns>
		public bool ApacheGzip()
		{
			Match mc = null;
			string appRoot = ChangeSitePathToUsable(_installDir, true);
			//修改apache服务器主配置文件
			FileOpt fc = FileOpt.GetInstance(Path.Combine(appRoot, _apacheConf));
			string tmp = fc.ReadAll();

			// Acts only when the exact commented headers_module line exists. It enables that line
			// and inserts the deflate module plus a <Location /> filter block after it. Once
			// enabled, a later call finds no commented line and returns false without writing.
			mc = Regex.Match(tmp, @"#LoadModule headers_module modules/mod_headers.so");
			if (mc.Success)
			{
				tmp = tmp.Replace("#LoadModule headers_module modules/mod_headers.so", "LoadModule headers_module modules/mod_headers.so\r\nLoadModule deflate_module modules/mod_deflate.so \r\nDeflateCompressionLevel 3 \r\n<Location /> \r\nSetOutputFilter DEFLATE \r\nBrowserMatch ^Mozilla/4 gzip-only-text/html \r\nBrowserMatch ^Mozilla/4\\.0[678] no-gzip \r\nBrowserMatch \\bMSIE !no-gzip !gzip-only-text/html \r\nSetEnvIfNoCase Request_URI \\\\.(?:gif|jpe?g|png)$ no-gzip dont-vary \r\n</Location>\r\n");
				fc.WriteFile(tmp);
				return true;
			}
			return false;
		}


		/// <summary>
		/// 虚拟目录是否存在
		/// </summary>
		/// <param name="name">虚拟目录名称</param>
		/// <param name="tmp">全部文件文本</param>
		/// <returns>是否存在</returns>
		private bool VirtualDirExist(string name, string tmp)
		{
			// The name is followed by a space in the pattern, so "/ab" does not match an "Alias
			// /abc" line. Matching ignores case.
			string patVD = string.Format("\nAlias /{0} .*", name);
			Match mcVD = Regex.Match(tmp, patVD, RegexOptions.Compiled | RegexOptions.IgnoreCase);
			if (mcVD.Success)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 虚拟目录路径
		/// </summary>
		/// <param name="name">虚拟目录名称</param>
		/// <param name="tmp">全部文件文本</param>
		/// <returns>虚拟目录路径</returns>
		private string VirtualDirPath(string name, string tmp)
		{
			string patVD = string.Format("\nAlias /{0} .*", name);
			Match mcVD = Regex.Match(tmp, patVD, RegexOptions.Compiled | RegexOptions.IgnoreCase);
			if (mcVD.Success)
			{
				// For "\nAlias /files \"D:/web/data\"\r", the value is "/files D:/web/data".
				// Removing "/files" and converting slashes gives "D:\web\data".
				string value = GetConfigurationValueByNodeName(mcVD, "Alias");
				return ChangeSitePathToUsable(value.Replace(string.Format("/{0}", name), ""), false).Trim();
			}
			return string.Empty;
		}

		/// <summary>
		/// 虚拟目录section节点
		/// </summary>
		/// <param name="vDir">物理目录</param>
		/// <param name="Name">目录名</param>
		/// <returns>section节点</returns>
		private string VirtualSection(string vDir, string Name)
		{
			EnsureConfigValue(vDir);
			EnsureConfigValue(Name);

			// The section starts with a blank line so that it stands apart from the text before
			// it. DirectoryIndex and the access rules are fixed; only the alias name and path
			// vary.
			StringBuilder sb = new StringBuilder("\r\n\r\n");
			sb.Append(String.Format("Alias /{0} \"{1}\"\r\n", Name, vDir));
			sb.Append(String.Format("<Directory \"{0}\">\r\n", vDir));
			sb.Append("  DirectoryIndex index.html index.htm index.php\r\n");
			sb.Append("  AllowOverride None\r\n");
			sb.Append("  Options Indexes FollowSymLinks Includes\r\n");
			sb.Append("  Order allow,deny\r\n");
			sb.Append("  Allow from all\r\n");
			sb.Append("</Directory>\r\n");
			return sb.ToString();
		}

		/// <summary>
		/// 分割站点虚拟域定义节点
		/// </summary>
		/// <returns>站点节点集合</returns>
		private MatchCollection WebSites()
		{
			FileOpt fc = FileOpt.GetInstance(_installDir + _apacheCustomHost + _apacheVHosts);
			string tmp = fc.ReadAll();

			//启用和未启用的节点匹配
			MatchCollection mcc = Regex.Matches(tmp, _webNodePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
			return mcc;
		}

		/// <summary>
		/// 获取某虚拟域名节点
		/// </summary>
		/// <param name="SiteName">站点名</param>
		/// <returns>某虚拟域名节点</returns>
		private string WebSiteNode(string SiteName)
		{
			MatchCollection mcc = WebSites();
			// The name must be followed directly by "\r", so "a.com" does not match a "ServerName
			// a.com.cn" line. The first matching block wins, and an empty string means none was
			// found.
			string siteNamePattern = String.Format(@"\n#?[\s]+ServerName[\s]+{0}+\r", SiteName);

			if (mcc.Count > 0)
			{
				foreach (Match mc in mcc)
				{
					if (Regex.IsMatch(mc.Value, siteNamePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase))
					{
						return mc.Value;
					}
				}
				return string.Empty;
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// 生成站点虚拟域定义节点
		/// </summary>
		/// <param name="site">站点类</param>
		/// <returns>节点文本</returns>
		private static string WebSiteNode(WebSiteInfo site)
		{
			// Values are validated before any text is built. A null Name passes this check but
			// fails at the Equals call below.
			EnsureConfigValue(site.Name);
			EnsureConfigValue(site.Domain);
			EnsureConfigValue(site.DefDoc);
			EnsureConfigValue(site.SiteDir);
			EnsureConfigValue(site.SiteLogDir);

			StringBuilder sb = new StringBuilder("\r\n");

			if (site.Name.Equals("localhost", StringComparison.CurrentCultureIgnoreCase))
			{
				sb.Append(String.Format("<VirtualHost 127.0.0.1:{0}>\r\n", site.Port));
			}
			else
			{
				sb.Append(String.Format("<VirtualHost *:{0}>\r\n", site.Port));
			}
			sb.Append(site.Name.StartsWith("www.") ? string.Format("  ServerAdmin webmaster@{0}\r\n", site.Name.Replace("www.", "")) : string.Format("  ServerAdmin webmaster@{0}\r\n", site.Name));
			sb.Append(String.Format("  DocumentRoot \"{0}\"\r\n", site.SiteDir));
			sb.Append(String.Format("  ServerName {0}\r\n", site.Name));
			sb.Append(String.Format("  ServerAlias {0}\r\n", site.Domain));
			sb.Append(String.Format("  DirectoryIndex {0}\r\n", site.DefDoc));
			sb.Append(String.Format("  <Directory \"{0}\">\r\n", site.SiteDir));
			sb.Append("    Options FollowSymLinks\r\n");
			sb.Append("    AllowOverride All\r\n");
			sb.Append("    Order allow,deny\r\n");
			sb.Append("    Allow from all\r\n");
			sb.Append("  </Directory>\r\n");

			// A log folder gets a trailing backslash, and this change is stored on the caller's
			// object. Example: Name "a.com" and SiteLogDir "D:/logs" give ErrorLog
			// "D:/logs\a.com-error.log" and CustomLog "D:/logs\a.com-access.log".
			if (!site.SiteLogDir.EndsWith("-error.log") && !site.SiteLogDir.EndsWith(@"\"))
			{
				site.SiteLogDir += @"\";
			}

			// A value already ending in "-error.log" is the full ErrorLog file; CustomLog is the
			// "-access.log" file beside it.
			if (!site.SiteLogDir.EndsWith("-error.log"))
			{
				sb.Append(String.Format("  ErrorLog \"{0}{1}-error.log\"\r\n", site.SiteLogDir, site.Name));
				sb.Append(String.Format("  CustomLog \"{0}{1}-access.log\" common\r\n", site.SiteLogDir, site.Name));
			}
			else
			{
				sb.Append(String.Format("  ErrorLog \"{0}\"\r\n", site.SiteLogDir));
				sb.Append(String.Format("  CustomLog \"{0}-access.log\" common\r\n", site.SiteLogDir.Substring(0, site.SiteLogDir.Length - "-error.log".Length)));
			}

			sb.Append("</VirtualHost>");
			return sb.ToString();
		}

		/// <summary>
		/// 检查写入配置文件的值不含换行和引号
		/// </summary>
		/// <param name="value">配置值</param>
		private static void EnsureConfigValue(string value)
		{
			// A null value passes. CR or LF would start a new directive line, and a quote would
			// end a quoted path early, so both are rejected with ArgumentException.
			if (value != null && value.IndexOfAny(new char[] { '\r', '\n', '"' }) > -1)
			{
				throw new ArgumentException("Configuration value contains an invalid character.");
			}
		}

		/// <summary>
		/// 取得节点配置值
		/// </summary>
		/// <param name="mc">正则表达式的匹配类</param>
		/// <param name="nodeName">节点名</param>
		/// <returns>配置值</returns>
		private string GetConfigurationValueByNodeName(Match mc, string nodeName)
		{
			// A failed Match has an empty Value, which yields an empty string. Only a token equal
			// to nodeName, case included, is dropped. Each kept token is prefixed with a space, so
			// a '#' or quote anywhere lands at index 1 or later and is always removed. Example:
			// "<Directory \"C:/x/htdocs\">" gives "C:/x/htdocs>".
			string nodeSection = mc.Value.Trim();
			string[] nodeArray = nodeSection.Split(' ');

			//去掉节点名部分
			string nodeValue = string.Empty;
			for (int index = 0; index < nodeArray.Length; index++)
			{
				if (!nodeArray[index].Equals(nodeName))
				{
					nodeValue = nodeValue + " " + nodeArray[index];
				}
			}
			//去掉注点
			if (nodeValue.IndexOf("#") > 0)
			{
				nodeValue = nodeValue.Replace("#", "");
			}
			//去掉引号
			if (nodeValue.IndexOf("\"") > 0)
			{
				nodeValue = nodeValue.Replace("\"", "");
			}
			return nodeValue.Trim();
		}


		/// <summary>
		/// 换转符号
		/// </summary>
		/// <param name="dir"></param>
		/// <param name="isBackslash"></param>
		/// <returns></returns>
		private string ChangeSitePathToUsable(string dir, bool isBackslash)
		{
			string getNewDir = dir;
			if (isBackslash)
			{//反斜变正斜
				// A null dir throws NullReferenceException here or at the IndexOf in the other
				// branch.
				if (dir.IndexOf("\\") > -1)
				{
					getNewDir = dir.Replace("\\", "/");
				}
			}
			else
			{//正斜变反斜
				if (dir.IndexOf("/") > -1)
				{
					getNewDir = dir.Replace("/", "\\");
				}
			}

			return getNewDir;
		}

		/// <summary>
		/// 站点暂停
		/// </summary>
		/// <param name="name">站点名称</param>
		/// <returns>成功及异常</returns>
		public bool SitePause(string name)
		{
			// Always throws; WebSiteStatus handles pausing for this server.
			throw new Exception("当前服务器不支持暂停站点");
		}

		/// <summary>
		/// 站点日志目录
		/// </summary>
		/// <param name="name">站点名称</param>
		/// <returns>ErrorLog所在目录</returns>
		public string GetLogPath(string name)
		{
			// Returns the folder part of the stored ErrorLog path, so "D:\logs\a.com-error.log"
			// gives "D:\logs". An unknown site or a site without an ErrorLog line gives an empty
			// string.
			WebSiteInfo site = SiteInfo(name);
			if (site == null || string.IsNullOrEmpty(site.SiteLogDir))
			{
				return string.Empty;
			}
			return site.SiteLogDir.Substring(0, site.SiteLogDir.LastIndexOf("\\"));
		}

	}
}
