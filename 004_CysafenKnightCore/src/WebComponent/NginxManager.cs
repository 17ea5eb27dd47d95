/*
 * Edits an nginx installation's text configuration: the main conf\nginx.conf, plus one
 * conf\vhosts\<name>.conf file per site. The install directory is a static field set by
 * GetInstance, the obsolete constructor or InstallDir. Every method builds its paths from that
 * field, so one of these must run first, and all instances share the latest value. Files are read
 * and written through FileOpt. Values are located with line-anchored regexes and extracted by
 * GetConfigurationValueByNodeName. A site is created from an embedded template, disabled by
 * prefixing every line with #, and listed from the file names in the vhosts folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Files;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.WebComponent
{
    public class NginxManager:WebSvrSites
    {
        private static object lockObj = new object();
        /// <summary>
        /// Holds the object most recently created by GetInstance; each call replaces it with a new
        /// object instead of returning the old one.
        /// </summary>
        private static NginxManager instance = null;

        /// <summary>
        /// Empty until set. Once set through any of the three entry points, it ends with a
        /// backslash, so the relative paths below can be appended directly.
        /// </summary>
        private static string _installDir = string.Empty;
        private static readonly string _nginxConfigurationFile = @"conf\nginx.conf";
        private static readonly string _nginxCustomHost = @"conf\vhosts\";

        /// <summary>
        /// 匹配配置文件中的默认监听端口 
        /// Regex：\n[\s]+listen[\s]+[\d]+[\s]*(default)?;\r         
        /// eg：        listen       80;  
        /// </summary> 
        private static readonly string _nginxDefPortPattern = @"\n[\s]+listen[\s]+[\d]+[\s]*(default)?;\r";
        /// <summary>       
        /// 匹配配置文件中的默认首页    
        /// Regex：\n#?[\s]+index[\s]+[\.\w- ]+;\r          
        /// </summary>    
        private static readonly string _nginxDefPagePattern = @"\n#?[\s]+index[\s]+[\.\w- ]+;\r";
        /// <summary>
        /// 匹配站点监听端口
        /// Regex:\n#?[\s]+listen[\s]+[\d]+;\r     
        /// eg:        listen       80;   
        /// </summary> 
        private static readonly string _nginxSitePort = @"\n#?[\s]+listen[\s]+[\d]+;\r";
        /// <summary>       
        /// 匹配站点根目录    
        /// Regex：\n#?[\s]+root[\s]+([a-z]:\\)?[\S ]+;\r        
        /// eg：root    d:\wwwroot\;
        /// eg：root    vhosts\${VHOST_NAME}
        /// </summary>   
        private static readonly string _nginxSiteRoot = @"\n#?[\s]+root[\s]+([a-z]:\\)?[\S ]+;\r";
        /// <summary>       
        /// 匹配站点域名，监听IP   
        /// Regex：\n#?[\s]+server_name[\s]+[\.\w- ]+;\r   
        /// eg：       server_name  localhost;
        /// </summary>    
        private static readonly string _nginxSiteDomain = @"\n#?[\s]+server_name[\s]+[\.\w- ]+;\r";
        /// <summary>       
        /// 匹配站点日志目录    
        /// Regex：\n#?[\s]+access_log[\s]+[\.\w/\\: -]+;\r      
        /// eg：access_log      d:/wwwroot/logs/access.log   
        /// </summary>    
        private static readonly string _nginxSiteLog = @"\n#?[\s]+access_log[\s]+[\.\w/\\: -]+;\r";


        /// <summary>
        /// Because _installDir is static, this constructor changes the directory for every existing
        /// instance as well, just as GetInstance does.
        /// </summary>
        [Obsolete]
        public NginxManager(string NginxFullPath)
        {
            _installDir = NginxFullPath.EndsWith(@"\") ? NginxFullPath : NginxFullPath + @"\";
            if (!Directory.Exists(_installDir + _nginxCustomHost))
            {
                Directory.CreateDirectory(_installDir + _nginxCustomHost);
            }
        }

        /// <summary>
        /// Leaves the shared install directory unchanged, so it relies on an earlier GetInstance,
        /// constructor or InstallDir call.
        /// </summary>
        public NginxManager()
        { }

        /// <summary>
        /// Nginx 的配置路径
        /// </summary>
        public string InstallDir
        {
            get { return _installDir; }
            // Unlike GetInstance, this setter does not create the vhosts folder, and a null value
            // throws from EndsWith.
            set { _installDir = value.EndsWith(@"\") ? value : value + @"\"; }
        }

        /// <summary>
        /// 实例化类对象（NginxFullPath为nginx程序主目录）
        /// </summary>
        /// <param name="NginxFullPath"></param>
        /// <returns></returns>
        public static NginxManager GetInstance(string NginxFullPath)
        {
            // A null or empty path returns null and leaves the previously set directory in place.
            if (string.IsNullOrEmpty(NginxFullPath)) { return null; }
            _installDir = NginxFullPath.EndsWith(@"\") ? NginxFullPath : NginxFullPath + @"\";
            if (!Directory.Exists(_installDir + _nginxCustomHost))
            {
                Directory.CreateDirectory(_installDir + _nginxCustomHost);
            }

            instance = new NginxManager();
            return instance;
        }

        /// <summary>
        /// Nginx开启Gzip功能
        /// </summary>
        /// <returns></returns>
        public static bool NginxGzip()
        {
            // Replaces the commented line "#gzip  on;" (two spaces) with active gzip directives.
            // If that exact text is absent, the file is rewritten unchanged and true is still
            // returned. OpenMoreSites uses the same commented line as its anchor and keeps it, so
            // running OpenMoreSites first lets both methods insert their text; running this method
            // first removes the anchor.
            try
            {
                FileOpt file = FileOpt.GetInstance(_installDir + _nginxConfigurationFile);
                string configTmp = file.ReadAll();
                if (configTmp != null)
                {
                    //替换
                    configTmp = configTmp.Replace(@"#gzip  on;", string.Format("gzip  on;   \r\ngzip_min_length 10;   \r\ngzip_buffers    4 8k;   \r\ngzip_comp_level 9;   \r\ngzip_types      text/plain application/x-javascript text/css text/xml application/xml;"));
                    file.WriteFile(configTmp);
                    // CreateDirectory does nothing when the folder already exists; here it only
                    // ensures the vhosts folder is present.
                    Directory.CreateDirectory(_installDir + _nginxCustomHost);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Nginx开启重写功能
        /// </summary>
        /// <param name="siteName">网站标识符</param>
        /// <param name="sitePath">网站路径</param>
        /// <returns>操作成功/失败</returns>
        public static bool NginxISAPI_Rewrite(string siteName, string sitePath)
        {
            string customFilePath = "conf\\vhosts\\" + siteName + ".conf";
            try
            {
                FileOpt file = FileOpt.GetInstance(_installDir + customFilePath);
                string configTmp = file.ReadAll();
                // The site path gets a trailing backslash and is then written with forward
                // slashes. If the resulting include text already appears in the file, the method
                // returns true without writing, so repeated calls do not add the line twice.
                if (configTmp != null)
                {
                    //替换
                    if (!sitePath.EndsWith("\\")) { sitePath += "\\"; }
                    //判断是否已经开启rewrite功能
                    if (configTmp.IndexOf("include " + sitePath.Replace("\\", "/") + "rewrite.conf") > 0) { return true; }

                    // String.Replace affects every "location / {" in the site file. With sitePath
                    // d:\www\a, each such block gains "include d:/www/a/rewrite.conf;" as its
                    // first line.
                    configTmp = configTmp.Replace(@"location / {", "location / {\r\n\tinclude " + sitePath.Replace("\\", "/") + @"rewrite.conf;");
                    file.WriteFile(configTmp);

                    //生成重写规则（如rewrite.conf不存在的话）
                    if (!File.Exists(sitePath + @"\rewrite.conf"))
                    {
                        // Creates an empty rewrite.conf so the include points at an existing file;
                        // an existing rewrite.conf is left untouched.
                        Stream fileStream = File.Create(sitePath + @"\rewrite.conf");
                        // The handle is closed immediately because only the empty file is needed.
                        if (fileStream != null) { fileStream.Close(); }
                    }

                    Directory.CreateDirectory(_installDir + _nginxCustomHost);
                    return true;
                }
                else
                {
                    // A null read returns false without writing anything.
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 开启支持多站点
        /// </summary>
        /// <returns></returns>
        public bool OpenMoreSites()
        {
            try
            {
                FileOpt file = FileOpt.GetInstance(_installDir + _nginxConfigurationFile);
                string configTmp = file.ReadAll();
                if (configTmp.IndexOf("include vhosts/*;") > -1)
                {
                    return true;
                }
                //替换
                configTmp = configTmp.Replace(@"#gzip  on;", string.Format("#gzip  on;\r\n\r\n    include {0}/*;\r\n", "vhosts"));
                file.WriteFile(configTmp);
                Directory.CreateDirectory(_installDir + _nginxCustomHost);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 更改服务器端口
        /// </summary>
        /// <param name="Port">端口号</param>
        /// <returns>true or false</returns>
        public bool SvrPortEdt(int Port)
        {
            bool IsSuccess = false;
            try
            {
                FileOpt file = FileOpt.GetInstance(_installDir + _nginxConfigurationFile);
                string configTmp = file.ReadAll();
                // The default-port pattern has no optional #, so only active listen lines qualify:
                // a bare number, optionally followed by default. Only the first such line is used.
                Match DefSection = Regex.Match(configTmp, _nginxDefPortPattern);
                if (DefSection.Success)
                {
                    // For the line "listen       80;" and Port 8080, OrgPort is "80" and the line
                    // becomes "listen       8080;". The outer Replace then changes every line in
                    // the file with identical text, not just the first.
                    string OrgPort = GetConfigurationValueByNodeName(DefSection, "listen");
                    string RepPort = DefSection.Value.Replace(OrgPort, Port.ToString());
                    configTmp = configTmp.Replace(DefSection.Value, RepPort);
                }
                // The file is written back even when no listen line matched.
                file.WriteFile(configTmp);
                IsSuccess = true;
            }
            catch (Exception ex)
            {
                Logs WriteLog = new Logs();
                WriteLog.WriteLog(LogFile.Error, "On edit server port error:" + ex.Message);
                IsSuccess = false;
            }
            return IsSuccess;
        }

        /// <summary>
        /// 获取服务器默认监听端口
        /// </summary>
        /// <returns></returns>
        public int SvrPort()
        {
            // No try block here, so read errors and parse errors reach the caller.
            FileOpt file = FileOpt.GetInstance(_installDir + _nginxConfigurationFile);
            string configTmp = file.ReadAll();
            Match ms = Regex.Match(configTmp, _nginxDefPortPattern);
            if (ms.Success)
            {
                // With no matching line, the method falls back to 80.
                return int.Parse(GetConfigurationValueByNodeName(ms, "listen"));
            }
            return 80;
        }

        /// <summary>
        /// 设置默认文档
        /// </summary>
        /// <param name="DefPage"></param>
        /// <returns></returns>
        public bool SvrDefDocEdt(string DefPage)
        {
            bool IsSuccess = false;
            try
            {
                FileOpt file = FileOpt.GetInstance(_installDir + _nginxConfigurationFile);
                string configTmp = file.ReadAll();
                // Unlike the port pattern, this pattern allows a leading #, so the first index
                // line, commented or not, is the one edited.
                Match DefSection = Regex.Match(configTmp, _nginxDefPagePattern);
                if (DefSection.Success)
                {
                    // For "index  index.html index.htm;", the extracted value is "index.html
                    // index.htm". That whole string is swapped for DefPage, and the spacing and
                    // semicolon around it are kept.
                    string OrgPort = GetConfigurationValueByNodeName(DefSection, "index");
                    string RepPort = DefSection.Value.Replace(OrgPort, DefPage.ToString());
                    configTmp = configTmp.Replace(DefSection.Value, RepPort);
                }
                file.WriteFile(configTmp);
                IsSuccess = true;
            }
            catch (Exception ex)
            {
                Logs WriteLog = new Logs();
                WriteLog.WriteLog(LogFile.Error, "On edit server default document error:" + ex.Message);
                IsSuccess = false;
            }
            return IsSuccess;
        }

        /// <summary>
        /// 获取默认文档
        /// </summary>
        /// <returns></returns>
        public string GetDefDoc()
        {
            string Result = string.Empty;
            try
            {
                FileOpt file = FileOpt.GetInstance(_installDir + _nginxConfigurationFile);
                string configTmp = file.ReadAll();
                Match DefSection = Regex.Match(configTmp, _nginxDefPagePattern);
                if (DefSection.Success)
                {
                    // Returns an empty string both when no index line exists and when reading
                    // fails.
                    Result = GetConfigurationValueByNodeName(DefSection, "index").Trim();
                }
            }
            catch (Exception ex)
            {
                Logs WriteLog = new Logs();
                WriteLog.WriteLog(LogFile.Error, "On get server default document error:" + ex.Message);
                Result = string.Empty;
            }
            return Result;
        }

        /// <summary>
        /// 新建站点
        /// </summary>
        /// <param name="Site">站点结构</param>
        /// <returns>true or false</returns>
        public bool WebSiteCrt(WebSiteInfo site)
        {
            // The single-argument overload capitalizes letters after certain backslashes; for
            // example, d:\logs\temp becomes d:\logs\Temp. Here only the log path goes through it.
            // A null SiteLogDir or SiteDir throws before the try block, so the exception reaches
            // the caller instead of producing false.
            site.SiteLogDir = ChangeSitePathToUsable(site.SiteLogDir);
            site.SiteDir =  site.SiteDir;
            //更改站点路径成可用状态（如d:\1\1B\1C=>d:\1\1B\1C）
            site.SiteLogDir = ChangeSitePathToUsable(site.SiteLogDir, true);
            site.SiteDir = ChangeSitePathToUsable(site.SiteDir, true);
            try
            {
                Assembly AssemblyInfo = Assembly.GetExecutingAssembly();
                // If the embedded template is absent, GetManifestResourceStream returns null. The
                // following Read then throws, and the catch turns that into false.
                Stream ResourceStream = AssemblyInfo.GetManifestResourceStream(@"Cysafen.Knight.Core.NginxTemplate.conf");
                StringBuilder VirtualHostConfTmp = new StringBuilder(@"");
                // Reads the template in 1 KB chunks and decodes each chunk with the system default
                // encoding.
                byte[] byteData = new byte[1024];
                int readCount;
                //模版默认符
                while ((readCount = ResourceStream.Read(byteData, 0, byteData.Length)) > 0)
                {
                    VirtualHostConfTmp.Append(Encoding.Default.GetString(byteData, 0, readCount));
                }
                // StringBuilder.Replace substitutes every occurrence of each placeholder, not only
                // the first.
                VirtualHostConfTmp = VirtualHostConfTmp.Replace(@"$Port", site.Port.ToString());
                // An empty domain is written back into the caller's object as localhost.
                if (string.IsNullOrEmpty(site.Domain)) { site.Domain = "localhost"; }
                VirtualHostConfTmp = VirtualHostConfTmp.Replace(@"$Domain", site.Domain);
                VirtualHostConfTmp = VirtualHostConfTmp.Replace(@"$WebPath", site.SiteDir);
                VirtualHostConfTmp = VirtualHostConfTmp.Replace(@"$WebIndexPage", site.DefDoc);
                // The log placeholder becomes <log dir>/<site name>.log; for example, d:/logs and
                // site1 give d:/logs/site1.log.
                VirtualHostConfTmp = VirtualHostConfTmp.Replace(@"$log", site.SiteLogDir + @"/" + site.Name + ".log");
                // WriteAllText overwrites any existing file with the same site name and fails if
                // the vhosts folder is missing; GetInstance creates that folder.
                File.WriteAllText(_installDir + _nginxCustomHost + site.Name + ".conf", VirtualHostConfTmp.ToString());
                return true;
            }
            catch (Exception ex)
            {
                Logs WriteLog = new Logs();
                WriteLog.WriteLog(LogFile.Error, "On create web site error:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 删除站点
        /// </summary>
        /// <param name="Name">站点标识</param>
        /// <returns></returns>
        public bool WebSiteDel(string name)
        {
            // A site whose file is already absent counts as deleted, and the method returns true.
            string filePath = _installDir + _nginxCustomHost + name + ".conf";
            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                    return true;
                }
                catch (Exception ex)
                {
                    Logs WriteLog = new Logs();
                    WriteLog.WriteLog(LogFile.Error, "On delete web site error:" + ex.Message);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 编辑站点信息
        /// </summary>
        /// <param name="Site">站点结构</param>
        /// <returns>true or false</returns>
        public bool WebSiteEdt(WebSiteInfo site, string oldName)
        {
            // Both paths go through the capitalizing step and then have their backslashes turned
            // to forward slashes. As in WebSiteCrt, this happens outside the try block.
            site.SiteLogDir = ChangeSitePathToUsable(site.SiteLogDir);
            site.SiteDir = ChangeSitePathToUsable(site.SiteDir);
            //更改站点路径成可用状态（如d:\1\1B\1C=>d:\1\1B\1C）
            site.SiteLogDir = ChangeSitePathToUsable(site.SiteLogDir, true);
            site.SiteDir = ChangeSitePathToUsable(site.SiteDir, true);
            try
            {
                FileOpt hostFile = FileOpt.GetInstance(_installDir + _nginxCustomHost + oldName + ".conf");
                string tmp = hostFile.ReadAll();
                SetConfigSectionByRegex(_nginxSitePort, ref tmp, "listen", site.Port.ToString());
                SetConfigSectionByRegex(_nginxSiteDomain, ref tmp, "server_name", site.Domain);
                SetConfigSectionByRegex(_nginxSiteRoot, ref tmp, "root", site.SiteDir);
                SetConfigSectionByRegex(_nginxDefPagePattern, ref tmp, "index", site.DefDoc);
                SetConfigSectionByRegex(_nginxSiteLog, ref tmp, "access_log", site.SiteLogDir);
                // The new file is written first. The old file is deleted only after that succeeds,
                // and only when the name differs under an ordinal, case-sensitive comparison.
                hostFile.WriteFile(tmp, _installDir + _nginxCustomHost + site.Name + ".conf");
                if (!site.Name.Equals(oldName))
                {
                    File.Delete(_installDir + _nginxCustomHost + oldName + ".conf");
                }
                return true;
            }
            catch (Exception ex)
            {
                Logs WriteLog = new Logs();
                WriteLog.WriteLog(LogFile.Error, "On edit web site error:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 开启或暂停站点服务
        /// </summary>
        /// <param name="Name">站点标识符</param>
        /// <param name="isRun">开启/暂停服务</param>
        /// <returns>true or false</returns>
        public bool WebSiteStatus(string Name, bool isRun)
        {
            try
            {
                FileOpt hostFile = FileOpt.GetInstance(_installDir + _nginxCustomHost + Name + ".conf");
                string tmp = hostFile.ReadAll();
                // The first character decides the state: a file starting with # is treated as
                // disabled.
                if (isRun)
                {
                    // Enabling removes every # that directly follows a newline, including ones
                    // that were present before the site was disabled, and then drops the leading
                    // #.
                    if (tmp.StartsWith("#")) tmp = tmp.Replace("\n#", "\n").Substring(1);
                }
                else
                {
                    // Disabling turns "server {\r\n listen 80;\r\n}" into "#server {\r\n# listen
                    // 80;\r\n#}", so nginx reads the whole file as comments.
                    if (!tmp.StartsWith("#")) tmp = "#" + tmp.Replace("\n", "\n#");
                }
                hostFile.WriteFile(tmp);
                return true;
            }
            catch (Exception ex)
            {
                Logs WriteLog = new Logs();
                WriteLog.WriteLog(LogFile.Error, "On change web site state error:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 获取所有站点列表
        /// </summary>
        /// <returns></returns>
        public ArrayList Sites()
        {
            ArrayList AllSites = new ArrayList();
            // Every file in the folder is listed, whatever its extension. With no try block, a
            // missing folder throws to the caller.
            string[] SiteNames = Directory.GetFiles(_installDir + _nginxCustomHost);
            foreach (string item in SiteNames)
            {
                // d:\nginx\conf\vhosts\site1.conf becomes d:\nginx\conf\vhosts\site1, and the text
                // after the last slash gives site1. Files without .conf keep their extension in
                // the list.
                string node = item.Replace(".conf", "");
                AllSites.Add(node.Substring(node.LastIndexOfAny(new char[] { '\\', '/' }) + 1));
            }
            return AllSites;
        }

        /// <summary>
        /// 获取站点信息
        /// </summary>
        /// <param name="Name">站点标识</param>
        /// <returns>站点结构</returns>
        public WebSiteInfo SiteInfo(string Name)
        {
            WebSiteInfo Site = new WebSiteInfo();
            try
            {
                string configurationPath = _installDir + _nginxCustomHost + Name + ".conf";
                // A missing file returns null, the same result as a read or parse failure.
                if (!File.Exists(configurationPath)) { return null; }
                FileOpt file = FileOpt.GetInstance(configurationPath);
                string configTmp = file.ReadAll();

                Site.Name = Name;
                string _tmp = GetConfigurationValueByNodeName(_nginxSitePort, "listen", configTmp);
                // An absent listen value means 80. An IP:port listen line does not match the
                // bare-number pattern, so it also yields 80.
                Site.Port = string.IsNullOrEmpty(_tmp) ? 80 : int.Parse(_tmp);
                Site.Domain = GetConfigurationValueByNodeName(_nginxSiteDomain, "server_name", configTmp);
                Site.DefDoc = GetConfigurationValueByNodeName(_nginxDefPagePattern, "index", configTmp);
                // The root value is returned as stored, with forward slashes; it is not converted
                // back to backslashes.
                Site.SiteDir = GetConfigurationValueByNodeName(_nginxSiteRoot, "root", configTmp);
                Site.SiteLogDir = GetConfigurationValueByNodeName(_nginxSiteLog, "access_log", configTmp);
                // The site counts as running unless its file starts with #, the same test
                // WebSiteStatus uses.
                Site.SiteStatus = configTmp.StartsWith("#") ? Site.SiteStatus = false : Site.SiteStatus = true;
            }
            catch (Exception ex)
            {
                Logs WriteLog = new Logs();
                WriteLog.WriteLog(LogFile.Error, "On get web site information error:" + ex.Message);
                Site = null;
            }
            return Site;
        }

        /// <summary>
        /// 站点是否存在
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public bool SiteExist(string Name)
        {
            string configurationPath = _installDir + _nginxCustomHost + Name + ".conf";
            return File.Exists(configurationPath);
        }

        /// <summary>
        /// 创建虚拟目录
        /// </summary>
        /// <param name="vDir">虚拟目录</param>
        /// <param name="Name">虚拟目录名称</param>
        /// <returns></returns>
        public bool DefvDirCrt(string vDir, string Name)
        {
            try
            {
                vDir = StringUtility.StringEndWith(vDir, @"\");
                // The directory is written into nginx.conf with forward slashes.
                vDir = ChangeSitePathToUsable(vDir, true);
                // DefSectionNode returns the first server block. If none exists, it returns an
                // empty string, LastIndexOf gives -1, Substring throws, and the result is false.
                string Temp = DefSectionNode();
                // Cuts the block just before its final closing brace, appends the alias location,
                // its PHP location and the default PHP location, then closes the block again with
                // four-space indentation.
                string BackTmp = Temp.Substring(0, Temp.LastIndexOf("}"));
                BackTmp += VirtualSection(vDir, Name);
                BackTmp += VirtualPHPSection(vDir, Name);
                BackTmp += OpenDefPHPSetting();
                BackTmp += "    }";
                // UptConfSection rebuilds the whole main file around this block, so the write
                // below replaces the file's server section.
                BackTmp = UptConfSection(BackTmp);
                FileOpt.GetInstance(_installDir + _nginxConfigurationFile).WriteFile(BackTmp);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 更新配置文件
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        private string UptConfSection(string temp)
        {
            // Rebuilds nginx.conf line by line. Lines inside any server block, including the
            // header and the closing brace, are dropped. The new block text is inserted once,
            // before the first line that follows the first block. Every server block is removed,
            // not only the first. Output lines end in CRLF.
            StringBuilder sb = new StringBuilder("");
            // Needs one space, or # and then one space, directly before "server". A header written
            // as "server {" in the first column does not match.
            string Match = @"[ ]*#?[ ]server[ ]*\{";
            Stack<string> st = new Stack<string>();
            string line = string.Empty;
            bool flag = false;
            int tmpCount = 0;
            StreamReader sr = new StreamReader(_installDir + _nginxConfigurationFile);
            while (sr.Peek() > -1)
            {
                line = sr.ReadLine();
                if (ChkStrExist(line, Match))  //匹配到符合项
                {
                    st.Push("{");
                    tmpCount += 1;
                }
                else if (st.Count > 0)
                {
                    // Braces count only when they are not in the first column. A line holding both
                    // { and } is counted as an opening brace only.
                    if (line.IndexOf("{") > 0)
                    {
                        st.Push("{");
                        tmpCount += 1;
                    }
                    else if (line.IndexOf("}") > 0)
                    {
                        st.Pop();
                        tmpCount += 1;
                    }
                }
                else
                {
                    // tmpCount serves only to show that a server block has already been passed;
                    // flag keeps the insertion to a single time.
                    if (flag == false && tmpCount > 0)
                    {
                        sb.AppendLine(temp);
                        flag = true;
                    }
                    sb.Append(String.Format("{0}\r\n", line));
                }
            }
            sr.Close();
            return sb.ToString();
        }

        /// <summary>
        /// 获取虚拟目录所在物理路径
        /// </summary>
        /// <param name="name">虚拟目录</param>
        /// <returns>路径</returns>
        public string DefvDirPath(string name)
        {
            FileOpt file = FileOpt.GetInstance(_installDir + _nginxConfigurationFile);
            string tmp = file.ReadAll();
            return VirtualDirPath(name, tmp);
        }

        /// <summary>
        /// 虚拟目录是否存在
        /// </summary>
        /// <param name="name">虚拟目录名称</param>
        /// <returns></returns>
        public bool DefvDirExist(string name)
        {
            FileOpt file = FileOpt.GetInstance(_installDir + _nginxConfigurationFile);
            string tmp = file.ReadAll();
            return VirtualDirExist(name, tmp);
        }

        /// <summary>
        /// 判断虚拟目录是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <param name="tmp"></param>
        /// <returns></returns>
        private Boolean VirtualDirExist(string name, string tmp)
        {
            // Matches the first line whose text starts with alias, ignoring case. The outcome
            // depends only on whether such a line exists; name is not part of the match.
            string Match = @"\n\s*Alias .*";
            Match m = Regex.Match(tmp, Match, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            if (m.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取虚拟目录物理路径
        /// </summary>
        /// <param name="name"></param>
        /// <param name="tmp"></param>
        /// <returns></returns>
        private string VirtualDirPath(string name, string tmp)
        {
            string Match = @"\n\s*Alias .*";
            Match m = Regex.Match(tmp, Match, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            if (m.Success)
            {
                // The first alias line supplies the value. Every occurrence of name is then
                // removed from it, and its forward slashes are turned back into backslashes.
                string mTmp = GetConfigurationValueByNodeName(m, "alias").Replace(name, "");
                return ChangeSitePathToUsable(mTmp, false).Trim();
            }
            return string.Empty;
        }

        /// <summary>
        /// 页面虚拟目录编码结构
        /// </summary>
        /// <param name="vDir">虚拟目录</param>
        /// <param name="Name">虚拟目录名称</param>
        /// <returns></returns>
        private string VirtualSection(string vDir, string Name)
        {
            // With Name img and vDir d:/pics, this produces location /img { alias d:/pics; index
            // ... }. The leading CRLF starts the block on a new line after the truncated server
            // text.
            StringBuilder VirtualHtmlTmp = new StringBuilder("\r\n");
            VirtualHtmlTmp.Append(@"        location /" + Name + " {\r\n");
            VirtualHtmlTmp.Append(string.Format("            alias {0};\r\n", vDir));
            VirtualHtmlTmp.Append("            index index.html index.htm index.php;\r\n");
            VirtualHtmlTmp.Append("        }\r\n");
            return VirtualHtmlTmp.ToString();
        }

        /// <summary>
        /// 虚拟目录PHP编码结构
        /// </summary>
        /// <param name="vDir">虚拟目录</param>
        /// <param name="Name">虚拟目录名称</param>
        /// <returns></returns>
        private string VirtualPHPSection(string vDir, string Name)
        {
            StringBuilder VirtualPHPTmp = new StringBuilder("\r\n");
            VirtualPHPTmp.Append(@"        location ~^/" + Name + "/.+\\.php$ {");
            VirtualPHPTmp.Append(string.Format("\r\n            root           {0};\r\n", vDir));
            VirtualPHPTmp.Append(string.Format(@"            rewrite        /{0}/(.*\.php?)    /$1 break;", Name));
            VirtualPHPTmp.Append("\r\n            include        fastcgi_params;\r\n");
            VirtualPHPTmp.Append("            fastcgi_pass   127.0.0.1:9000;\r\n");
            VirtualPHPTmp.Append("            fastcgi_index  index.php;\r\n");
            VirtualPHPTmp.Append(string.Format("            fastcgi_param  SCRIPT_FILENAME    {0}$fastcgi_script_name;\r\n", vDir));
            VirtualPHPTmp.Append("       }\r\n");
            return VirtualPHPTmp.ToString();
        }

        /// <summary>
        /// 虚拟目录PHP编码结构是否已经存在
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="tmp"></param>
        /// <returns></returns>
        private bool VirtualPHPSectionExist(string Name, string tmp)
        {
            // Expects the exact header text VirtualPHPSection writes, preceded by a newline and
            // followed by \r.
            string Match = string.Format(@"\n[ ]*location ~^/{0}/.+\.php$ {{\r", Name);
            Match m = Regex.Match(tmp, Match, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            if (m.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 开启服务器对PHP的原生支持（路径根据配置文件中的PHP路径获取）
        /// </summary>
        /// <returns></returns>
        public string OpenDefPHPSetting()
        {
            // Only returns the text; nothing is written. With install directory d:\nginx\, root
            // becomes d:/nginx/html, and SCRIPT_FILENAME becomes
            // d:/nginx/html$fastcgi_script_name.
            StringBuilder PhpSupportTmp = new StringBuilder("\r\n");
            PhpSupportTmp.Append(@"       location ~ \.php$ {");
            PhpSupportTmp.Append(string.Format("\r\n            root           {0}html;", ChangeSitePathToUsable(_installDir, true)));
            PhpSupportTmp.Append("\r\n            fastcgi_pass   127.0.0.1:9000;\r\n");
            PhpSupportTmp.Append("            fastcgi_index  index.php;\r\n");
            PhpSupportTmp.Append(string.Format("            fastcgi_param  SCRIPT_FILENAME  {0}html$fastcgi_script_name;\r\n", ChangeSitePathToUsable(_installDir, true)));
            PhpSupportTmp.Append("            include        fastcgi_params;\r\n");
            PhpSupportTmp.Append("        }\r\n");
            return PhpSupportTmp.ToString();
        }

        /// <summary>
        /// 默认php是否开启结构是否已经存在
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        private bool DefPHPSupportExist(string tmp)
        {
            // Requires a newline before the header and \r after it, so it matches only
            // CRLF-terminated text.
            string Match = @"\n[ ]*location ~ \.php$ {\r";
            Match m = Regex.Match(tmp, Match, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            if (m.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取默认虚拟主机段
        /// </summary>
        /// <returns></returns>
        private string DefSectionNode()
        {
            // Empty lines are skipped and are not copied into the result. Each copied line is
            // wrapped as \n…\r, which yields CRLF-separated lines with a leading \n.
            string Match = @"[ ]*#?[ ]server[ ]*\{";
            StringBuilder sb = new StringBuilder("");
            Stack<string> st = new Stack<string>();
            string line = string.Empty;
            StreamReader sr = new StreamReader(_installDir + _nginxConfigurationFile);
            while (sr.Peek() > -1)
            {
                line = sr.ReadLine();
                if (!string.IsNullOrEmpty(line))
                {
                    if (string.IsNullOrEmpty(sb.ToString())) //初始数据
                    {
                        // Capture begins at the first line that matches the server header pattern;
                        // any lines before it are ignored.
                        if (ChkStrExist(line, Match))  //匹配到符合项
                        {
                            sb.Append("\n" + line + "\r");
                            st.Push("{");
                        }
                    }
                    else if (st.Count > 0)
                    {
                        if (line.IndexOf("{") > 0)
                        {
                            st.Push("{");
                        }
                        else if (line.IndexOf("}") > 0)
                        {
                            // For "    server {", "        location / {", "        }", "    }",
                            // the stack goes from 1 to 2 to 1 to 0. The closing line is still
                            // appended, and the next non-empty line ends the loop.
                            st.Pop();
                        }
                        sb.Append("\n" + line + "\r");
                    }
                    else
                    {
                        break;
                    }
                }
            }
            sr.Close();
            return sb.ToString();
        }

        /// <summary>
        /// 获取所有虚拟主机段
        /// </summary>
        private List<string> AllSectionNode()
        {
            string Match = @"[ ]*#?[ ]server[ ]*\{";
            StringBuilder sb = new StringBuilder("");
            Stack<string> st = new Stack<string>();
            string line = string.Empty;
            List<string> ls = new List<string>();
            StreamReader sr = new StreamReader(_installDir + _nginxConfigurationFile);
            while (sr.Peek() > -1)
            {
                line = sr.ReadLine();
                if (!string.IsNullOrEmpty(line))
                {
                    if (string.IsNullOrEmpty(sb.ToString())) //初始数据
                    {
                        if (ChkStrExist(line, Match))  //匹配到符合项
                        {
                            sb.Append("\n" + line + "\r");
                            st.Push("{");
                        }
                    }
                    else if (st.Count > 0)
                    {
                        if (line.IndexOf("{") > 0)
                        {
                            st.Push("{");
                        }
                        else if (line.IndexOf("}") > 0)
                        {
                            st.Pop();
                        }
                        sb.Append("\n" + line + "\r");
                    }
                    else
                    {
                        ls.Add(sb.ToString());
                    }
                }
            }
            sr.Close();
            return ls;
        }

        /// <summary>
        /// 字符是否在指定模式中存在
        /// </summary>
        /// <param name="Str"></param>
        /// <param name="Pattern"></param>
        /// <returns></returns>
        private bool ChkStrExist(string Str, string Pattern)
        {
            // True when the pattern occurs anywhere in the line, ignoring case.
            Regex r = new Regex(Pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            if (r.Matches(Str).Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 替换配置文件节点内容
        /// </summary>
        /// <param name="Pattern">匹配段</param>
        /// <param name="Configuration">配置文件</param>
        /// <param name="NodeName">节点名称</param>
        /// <param name="RepStr"></param>
        private void SetConfigSectionByRegex(string Pattern, ref string Configuration, string NodeName, string RepStr)
        {
            // Every match is processed. The extracted value is replaced inside that match's text,
            // and then every identical line in the configuration is replaced. A line matched again
            // later no longer exists in the text, so it is left alone. A null RepStr removes the
            // old value because String.Replace treats a null new value as empty. Patterns end in
            // \r, so only CRLF lines match.
            Regex r = new Regex(Pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            MatchCollection mc = r.Matches(Configuration);
            if (mc.Count > 0)
            {
                for (int i = 0; i < mc.Count; i++)
                {
                    string _this = GetConfigurationValueByNodeName(mc[i], NodeName);
                    // A line whose value is empty after extraction is left unchanged.
                    if (!string.IsNullOrEmpty(_this))
                    {
                        string newStr = mc[i].Value.Replace(_this, RepStr);
                        Configuration = Configuration.Replace(mc[i].Value, newStr);
                    }
                }
            }
        }

        /// <summary>
        /// 获取指定Pattern下指定nodeName的节点值（可能存在多值,如：listen   192.168.1.1:81;）
        /// </summary>
        /// <param name="pattern">此模式必须在Section中能够检索到</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="Section">配置文件段</param>
        /// <returns></returns>
        private string GetConfigurationValueByNodeName(string pattern, string nodeName, string Section)
        {
            // Uses only the first match and returns an empty string when there is none.
            Regex r = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            MatchCollection mc = r.Matches(Section);
            if (mc.Count > 0)
            {
                return GetConfigurationValueByNodeName(mc[0], nodeName);
            }
            return "";
        }

        /// <summary>
        /// 获取指定Pattern下指定nodeName的节点值（可能存在多值,如：listen   192.168.1.1:81;）
        /// </summary>
        /// <param name="mc">正则匹配段</param>
        /// <param name="nodeName">节点名称（结果为以" "分割）</param>
        /// <returns></returns>
        private string GetConfigurationValueByNodeName(Match mc, string nodeName)
        {
            string section = mc.Value;
            string[] sections = section.Split(' ');
            string value = string.Empty;
            for (int i = 0; i < sections.Length; i++)
            {
                if (!sections[i].Equals(nodeName))
                {
                    value += " " + sections[i];
                }
            }
            // The leading space added during joining puts any ; or # at an index above zero, so
            // both are removed wherever they appear in the value.
            if (value.IndexOf(";") > 0)
            {
                value = value.Replace(";", "");
            }
            if (value.IndexOf("#") > 0)
            {
                value = value.Replace("#", "");
            }
            return value.Trim();
        }

        /// <summary>
        /// 改变部分路径的格式成可用状态(如"d:\1\1C\1B"=>"d:\1\1C\1B")
        /// </summary>
        /// <param name="ChgStr"></param>
        /// <returns></returns>
        private string ChangeSitePathToUsable(string ChgStr)
        {
            // For each of these backslash-letter pairs, every occurrence gets its letter
            // capitalized; for example, d:\nginx\temp becomes d:\Nginx\Temp. A pair at index 0 is
            // not changed. Both branches below return the same string.
            string[] SpecialDirTo = { @"\a", @"\b", @"\e", @"\f", @"\n", @"\t", @"\r", @"\v" };
            foreach (string ToStr in SpecialDirTo)
            {
                if (ChgStr.IndexOf(ToStr) > 0)
                {
                    ChgStr = ChgStr.Replace(ToStr, ToStr.ToUpper());
                }
            }
            if (!ChgStr.EndsWith(@"\"))
            {
                return ChgStr;
            }
            else
            {
                return ChgStr;
            }
        }

        /// <summary>
        /// 改变斜线、反斜线
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="isBackslash"></param>
        /// <returns></returns>
        private string ChangeSitePathToUsable(string dir, bool isBackslash)
        {
            // true turns backslashes into forward slashes, and false does the reverse. A null dir
            // throws NullReferenceException.
            string _tmpDir = dir;

            if (isBackslash)
            {
                if (dir.IndexOf(@"\") > -1)
                {
                    _tmpDir = dir.Replace(@"\", @"/");
                }
            }
            else
            {
                if (dir.IndexOf("/") > -1)
                {
                    _tmpDir = dir.Replace(@"/", @"\");
                }
            }
            return _tmpDir;
        }

        /// <summary>
        /// 暂停站点服务
        /// </summary>
        /// <param name="name">站点标识</param>
        /// <returns>true or false</returns>
        public bool SitePause(string name)
        {
            // This method always throws. WebSiteStatus disables a site by commenting out its file
            // instead.
            throw new Exception("当前服务器不支持暂停站点");
        }

        public string GetLogPath(string path)
        {
            // Always throws NotSupportedException, whatever path is passed.
            throw new NotSupportedException();
        }
    }
}
