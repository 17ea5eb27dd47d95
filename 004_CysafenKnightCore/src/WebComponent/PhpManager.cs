/*
 * Edits a PHP installation's php.ini in place. It points extension_dir and the Zend keys at the
 * install folder, switches extension=... lines on or off by adding or removing a leading ';', and
 * reads or writes single settings. PhpManager is bound to one php.ini path that is checked at
 * construction. Its line-level helpers reread and rewrite the whole file on every call, while
 * single-key reads and writes go through an IniFiles wrapper on the same path. ConfigPHP chains a
 * check, a comment-out pass, an insert pass and the extension switches in a fixed order.
 * PhpMgrAssist toggles one extension per call by regex replacement over the full file text.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using Cysafen.Knight.Core.Files;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// 管理 PHP
    /// </summary>
    public class PhpManager
    {
        /// <summary>
        /// Key-level reader and writer for the same php.ini, used for [PHP] and [Zend] values;
        /// extension toggles instead edit the file's lines directly.
        /// </summary>
        IniFiles iniFile;

        /// <summary>
        /// 获取 PHP 的 ini 文件绝对路径
        /// </summary>
        public string PhpiniPath
        {
            get
            {
                return _phpiniPath;
            }
        }
        /// <summary>
        /// Set to Path.Combine(root, "php.ini"). InitExtPath later turns every '/' in it into '\',
        /// which changes what every later call sees through PhpiniPath.
        /// </summary>
        string _phpiniPath = string.Empty;

        /// <summary>
        /// 构造一个实例对象
        /// </summary>
        /// <param name="PhpRootPath">PHP 的安装地址</param>
        public PhpManager(string PhpRootPath)
        {
            // A null or empty root throws before any file access. A root without php.ini throws a
            // plain Exception whose message holds the full path.
            if (string.IsNullOrEmpty(PhpRootPath))
            {
                throw new ArgumentNullException("PhpRootPath");//Argument 中文注释：参数
            }
            string phpiniFilePath = Path.Combine(PhpRootPath, "php.ini");
            if (!File.Exists(phpiniFilePath))
            {
                throw new Exception(string.Format("Can not find the file--{0}!", phpiniFilePath));
            }
            this._phpiniPath = phpiniFilePath;
            iniFile = new IniFiles(phpiniFilePath);
        }

        #region 扩展库的开启和关闭

        /// <summary>
        /// 安装扩展模块
        /// </summary>
        /// <returns></returns>
        public bool InitExtPath()
        {
            // 解决 extension_dir路径 不对导致扩展库加载失败
            string extDirPattern = "\\nextension_dir=.*\\r";
            string phpiniContent = FileOpt.GetInstance(PhpiniPath).ReadAll();
            // Matches only an unindented extension_dir line with no spaces around '=' and a CRLF
            // ending, because the pattern needs \n before it and \r after it.
            Match m = Regex.Match(phpiniContent, extDirPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            if (m.Success)
            {
                // The text after the first '=' is the old value, for example "./" with its quotes.
                // The matched line then has that value swapped for the quoted php.ini folder plus
                // ext.
                string string_ = m.Value.Trim().Split('=')[1];
                // Example: for D:/php/php.ini the value becomes "D:/php/ext". For C:\php\php.ini
                // there is no '/', so LastIndexOf gives -1, the prefix is empty and the value
                // becomes "ext", which the second pass below expands.
                string string_2 = m.Value.Replace(string_, string.Format("\"{0}ext\"", this.PhpiniPath.Substring(0, this.PhpiniPath.LastIndexOf("/") + 1)));
                phpiniContent = phpiniContent.Replace(m.Value, string_2);
            }
            // Written back even when nothing matched. It must be on disk before the
            // File.ReadAllText pass below, which reads the file again.
            FileOpt.GetInstance(PhpiniPath).WriteFile(phpiniContent);
            // From here the stored path uses only backslashes, so ext_path is the folder holding
            // php.ini, for example C:\php.
            _phpiniPath = _phpiniPath.Replace("/", "\\");
            string ext_path = PhpiniPath.Substring(0, PhpiniPath.LastIndexOf("\\"));
            string extfile = File.ReadAllText(PhpiniPath);

            // A relative extension_dir="ext", as the first pass leaves it for backslash paths,
            // becomes the full path, for example C:\php\ext. Otherwise the hard-coded
            // C:\php-5.2.17\ext value is rewritten, if it is present.
            if (extfile.IndexOf("extension_dir=\"ext\"") > 0)
            {
                extfile = extfile.Replace("extension_dir=\"ext\"", "extension_dir=\"" + ext_path + "\\ext\"");
            }
            else
            {
                extfile = extfile.Replace("\"C:\\php-5.2.17\\ext\"", "\"" + ext_path + "\\ext\"");
            }

            // Both Zend keys get the same prefix swap; lines without that exact text are left
            // unchanged.
            extfile = extfile.Replace("zend_extension_ts=\"C:\\php-5.2.17\\ext\\Zend_3.3.0", "zend_extension_ts=\"" + ext_path + "\\ext\\Zend_3.3.0");
            extfile = extfile.Replace("zend_extension_manager.optimizer_ts=\"C:\\php-5.2.17\\ext\\Zend_3.3.0", "zend_extension_manager.optimizer_ts=\"" + ext_path + "\\ext\\Zend_3.3.0");
            // ext_path plus \php.ini is the same file as PhpiniPath, so this saves the result of
            // both passes over it.
            File.WriteAllText(ext_path + "\\php.ini", extfile);
            // Copying is best effort. Each library found next to php.ini replaces any copy in
            // C:\WINDOWS, and any failure is swallowed, so true is still returned. Errors in the
            // ini reads and writes above are not caught and reach the caller.
            try
            {
                if (File.Exists(ext_path + "\\libmysql.dll"))
                {
                    if (File.Exists("C:\\WINDOWS\\libmysql.dll"))
                    {
                        File.Delete("C:\\WINDOWS\\libmysql.dll");
                    }
                    File.Copy(ext_path + "\\libmysql.dll", "C:\\WINDOWS\\libmysql.dll");
                }
                if (File.Exists(ext_path + "\\libmcrypt.dll"))
                {
                    if (File.Exists("C:\\WINDOWS\\libmcrypt.dll"))
                    {
                        File.Delete("C:\\WINDOWS\\libmcrypt.dll");
                    }
                    File.Copy(ext_path + "\\libmcrypt.dll", "C:\\WINDOWS\\libmcrypt.dll");
                }
                if (File.Exists(ext_path + "\\libmhash.dll"))
                {
                    if (File.Exists("C:\\WINDOWS\\libmhash.dll"))
                    {
                        File.Delete("C:\\WINDOWS\\libmhash.dll");
                    }
                    File.Copy(ext_path + "\\libmhash.dll", "C:\\WINDOWS\\libmhash.dll");
                }
            }
            catch (Exception)
            { }
            return true;
        }

        /// <summary>
        /// 安装或卸载 扩展模块
        /// </summary>
        /// <param name="extend">扩展模块</param>
        /// <param name="Open">true：开启；false：禁止</param>
        /// <returns></returns>
        public bool PhpExtendSetting(PhpExtend extend, bool Open)
        {
            // A new helper is built per call. Its path field is static, so this construction sets
            // the file that every PhpMgrAssist instance edits.
            PhpMgrAssist mgrAssist = new PhpMgrAssist(PhpiniPath);
            // Open is forwarded unchanged. A value with no case returns false, and so does an
            // extension row the helper cannot find.
            switch (extend)
            {
                case PhpExtend.Mcrypt:
                    return mgrAssist.SupportMcrypt(Open);
                case PhpExtend.MsSQL:
                    return mgrAssist.SupportMsSQL(Open);
                case PhpExtend.MutilStr:
                    return mgrAssist.SupportMutilStr(Open);
                case PhpExtend.MySQL:
                    return mgrAssist.SupportMySQL(Open);
                case PhpExtend.MySQLEx:
                    return mgrAssist.SupportMySQLEx(Open);
                case PhpExtend.OpenSSL:
                    return mgrAssist.SupportOpenSSL(Open);
                case PhpExtend.Oracle8:
                    return mgrAssist.SupportOracle8(Open);
                case PhpExtend.Pdo:
                    return mgrAssist.SupportPdo(Open);
                case PhpExtend.Shmop:
                    return mgrAssist.SupportShmop(Open);
                case PhpExtend.SOAP:
                    return mgrAssist.SupportSOAP(Open);
                case PhpExtend.Socket:
                    return mgrAssist.SupportSocket(Open);
                case PhpExtend.Text:
                    return mgrAssist.SupportText(Open);
                case PhpExtend.XmlRpc:
                    return mgrAssist.SupportXmlRpc(Open);
                case PhpExtend.XmlXsl:
                    return mgrAssist.SupportXmlXsl(Open);
                case PhpExtend.Zip:
                    return mgrAssist.SupportZip(Open);
                case PhpExtend.ZipBz2:
                    return mgrAssist.SupportZipBz2(Open);
                default:
                    return false;
            }
        }
        #endregion

        #region PHP配置

        /// <summary>
        /// 对 PHP 进行基本配置
        /// </summary>
        /// <returns></returns>
        public bool ConfigPHP()
        {
            // CheckPHPUtility is true once the insert pass has run before, so a repeated ConfigPHP
            // skips both rewrite passes and only redoes the extension steps.
            if (!CheckPHPUtility())
            {
                // Order matters. DealPHPUtility first comments out the existing upload_tmp_dir,
                // session.save_path and extension_dir lines; ConfigPHPUtility then inserts fresh
                // ones, so the new lines stay active and are not duplicated by old ones.
                if (DealPHPUtility())
                {
                    if (!ConfigPHPUtility())
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            //打开镜像的驱动。否则PHP连接Mysql报错。
            OpenUserfulExpend();
            // The result of OpenUserfulExpend is not checked; the method returns whatever
            // ConfigPHPSupportMySQL returns.
            return ConfigPHPSupportMySQL();
        }
        #endregion

        #region Zend管理

        /// <summary>
        /// 支持Zend
        /// </summary>
        /// <param name="zendPath"></param>
        /// <returns></returns>
        public bool ZendSupport(string zendPath)
        {
            try
            {
                string section = "Zend";
                string key1 = "zend_extension_manager.optimizer_ts";
                // Values are written wrapped in double quotes: for zendPath D:\Zend the optimizer
                // key becomes "D:\Zend\lib\Optimizer-3.3.0".
                string value1 = "\"" + zendPath + "\\lib\\Optimizer-3.3.0\"";

                string key2 = "zend_extension_ts";
                string value2 = "\"" + zendPath + "\\lib\\ZendExtensionManager.dll\"";

                iniFile.WriteValue(section, key1, value1);
                iniFile.WriteValue(section, key2, value2);
                return true;
            }
            catch (Exception)
            {
                // Any exception from IniFiles becomes false. Nothing is rolled back, so key1 may
                // already be written when key2 fails.
                return false;
            }
        }

        /// <summary>
        /// 禁止Zend支持
        /// </summary>
        /// <returns></returns>
        public bool ZendDisabled()
        {
            try
            {
                string section = "Zend";

                // Only an exception from WriteValue makes this return false.
                iniFile.WriteValue(section, null, null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 返回当前php.ini设置的Zend版本
        /// </summary>
        /// <returns></returns>
        public string ZendVersion()
        {
            string version = string.Empty;
            // The optimizer key holds the path that ZendSupport wrote, and the version is read
            // from its last folder name.
            string zendDllPath = GetZendDllPathFromPHP("zend_extension_manager.optimizer_ts");
            if (!string.IsNullOrEmpty(zendDllPath) && Directory.Exists(zendDllPath))
            {
                // Takes everything after the last '-': D:\Zend\lib\Optimizer-3.3.0 gives 3.3.0.
                // Empty is returned when the key is unset or Directory.Exists is false for the
                // stored text.
                version = zendDllPath.Substring(zendDllPath.LastIndexOf("-") + 1);
            }
            return version;
        }

        /// <summary>
        /// 返回当前php.ini设置的Zend路径
        /// </summary>
        /// <returns></returns>
        public string ZendPath()
        {
            string zendPath = string.Empty;
            string zendDllPath = GetZendDllPathFromPHP("zend_extension_manager.optimizer_ts");
            if (!string.IsNullOrEmpty(zendDllPath) && Directory.Exists(zendDllPath))
            {
                int libIndex = zendDllPath.IndexOf("\\lib");
                // Cuts at the first \lib, so D:\Zend\lib\Optimizer-3.3.0 gives D:\Zend; without
                // \lib the whole value is returned.
                zendPath = libIndex >= 0 ? zendDllPath.Substring(0, libIndex) : zendDllPath;
            }
            return zendPath;
        }

        /// <summary>
        /// Zend配置是否存在
        /// </summary>
        /// <returns></returns>
        public bool ZendExist()
        {
            string section = "Zend";
            string key = "zend_extension_manager.optimizer_ts";
            // Only the optimizer key decides; zend_extension_ts is not checked.
            if (!string.IsNullOrEmpty(iniFile.ReadValue(section, key)))
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// PHP 支持 MySQL
        /// </summary>
        /// <returns></returns>
        public bool ConfigPHPSupportMySQL()
        {
            try
            {
                #region Open mysql ext
                // Each check and each switch reads and rewrites php.ini on its own, so the three
                // extensions are handled one after another on the latest file.
                if (!ExtendStatus("php_mysql.dll"))
                {
                    OpenOrCloseExtend("php_mysql.dll", true);
                }
                if (!ExtendStatus("php_mysqli.dll"))
                {
                    OpenOrCloseExtend("php_mysqli.dll", true);
                }
                if (!ExtendStatus("php_pdo_mysql.dll"))
                {
                    OpenOrCloseExtend("php_pdo_mysql.dll", true);
                }
                // The port goes through IniFiles after the line edits above have already been
                // saved.
                iniFile.WriteValue("PHP", "mysql.default_port", 3306);
                #endregion
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 设置允许上传的文件的大小
        /// </summary>
        /// <param name="size">允许上传的文件的大小</param>
        public void SetMaxUploadFileSize(int size)
        {
            // No range check: 20 becomes 20M, and 0 or a negative number is written as given.
            iniFile.WriteValue("PHP", "upload_max_filesize", size + "M");
        }

        /// <summary>
        /// 获取允许上传的文件的大小
        /// </summary>
        /// <returns></returns>
        public string GetMaxUploadFileSize()
        {
            // Returns the raw text, such as 20M, not a number.
            return iniFile.ReadValue("PHP", "upload_max_filesize");
        }

        /// <summary>
        /// 允许文件上传
        /// </summary>
        /// <param name="Open">是否允许文件上传</param>
        /// <returns></returns>
        public bool FileUpload(bool Open)
        {
            try
            {
                // Only an exception from WriteValue gives false.
                iniFile.WriteValue("PHP", "file_uploads", Open ? "On" : "Off");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 返回当前是否允许文件上传
        /// </summary>
        /// <returns></returns>
        public bool FileUpload()
        {
            // Exact, case-sensitive match, so a stored on, 1 or true reads as false.
            return iniFile.ReadValue("PHP", "file_uploads").Equals("On");
        }

        /// <summary>
        /// 返回php.ini文件里指定的Zend路径
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetZendDllPathFromPHP(string key)
        {
            string resultTxt = string.Empty;
            Regex reg = new Regex("^\".*");
            if (ZendExist())
            {
                string section = "Zend";
                // For any key, the read is gated on the optimizer key: if that key is empty, empty
                // is returned. The value comes back as stored, quotes included.
                resultTxt = iniFile.ReadValue(section, key);
                if (!string.IsNullOrEmpty(resultTxt) && reg.IsMatch(resultTxt))
                {
                    return resultTxt;
                }
            }
            return resultTxt;
        }

        /// <summary>
        /// 设置扩展库的开启或关闭
        /// </summary>
        /// <param name="extend">要设置的扩展库名件</param>
        /// <param name="isOpen">是否开启。true开启，false关闭</param>
        private void OpenOrCloseExtend(string extend, bool isOpen)
        {
            // The name goes into the regex unescaped and unanchored, so '.' matches any character
            // and the pattern is found anywhere in the trimmed line, including after a leading
            // ';'.
            string patternTxt = "extension=" + extend;
            Regex pattern = new Regex(patternTxt);
            // A line counts as commented only when ';' is its very first character, with
            // indentation counted.
            Regex pattern1 = new Regex("^;.*");
            string[] allLine = File.ReadAllLines(_phpiniPath);
            for (int i = 0; i < allLine.Length; i++)
            {
                // Every matching line is changed, so duplicate entries all flip together.
                if (pattern.IsMatch(allLine[i].Trim()))
                {
                    if (isOpen)
                    {
                        if (pattern1.IsMatch(allLine[i]))
                        {
                            // Enabling replaces the whole line with the bare extension=name text,
                            // dropping indentation and anything after the name.
                            allLine[i] = patternTxt;
                        }
                    }
                    else
                    {
                        if (!pattern1.IsMatch(allLine[i]))
                        {
                            // Disabling keeps the line and adds one ';'. An indented line whose
                            // ';' follows whitespace gets a second one.
                            allLine[i] = ";" + allLine[i];
                        }
                    }
                }
            }
            // The file is rewritten even when no line matched; a name absent from php.ini is never
            // added.
            File.WriteAllLines(_phpiniPath, allLine);
        }

        /// <summary>
        /// 已开启，或未开启状态
        /// </summary>
        /// <param name="extend"></param>
        /// <returns></returns>
        private bool ExtendStatus(string extend)
        {
            // Same matching as OpenOrCloseExtend, returning true at the first matching line not
            // starting with ';'. Example: ;extension=php_mysql.dll alone gives false, while an
            // extension=php_mysql.dll line anywhere gives true.
            string patternTxt = "extension=" + extend;
            Regex pattern = new Regex(patternTxt);
            Regex pattern1 = new Regex("^;.*");
            string[] allLine = File.ReadAllLines(_phpiniPath);
            for (int i = 0; i < allLine.Length; i++)
            {
                if (pattern.IsMatch(allLine[i].Trim()))
                {
                    if (!pattern1.IsMatch(allLine[i]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 开启有用的驱动。主要是给MySQL连接时候使用。
        /// </summary>
        private void OpenUserfulExpend()
        {
            // A name is enabled only if its DLL exists in the ext folder beside php.ini and
            // php.ini already has a line for it. Each call rereads and rewrites the file.
            OpenUserfulExpend("php_bz2.dll");
            OpenUserfulExpend("php_curl.dll");
            OpenUserfulExpend("php_exif.dll");
            OpenUserfulExpend("php_gettext.dll");
            OpenUserfulExpend("php_gmp.dll");
            OpenUserfulExpend("php_ifx.dll");
            OpenUserfulExpend("php_imap.dll");
            OpenUserfulExpend("php_ldap.dll");
            OpenUserfulExpend("php_mbstring.dll");
            OpenUserfulExpend("php_mcrypt.dll");
            OpenUserfulExpend("php_mysql.dll");
            OpenUserfulExpend("php_mysqli.dll");
            OpenUserfulExpend("php_oci8.dll");
            OpenUserfulExpend("php_pdo.dll");
            OpenUserfulExpend("php_pdo_mssql.dll");
            OpenUserfulExpend("php_pdo_mysql.dll");
            OpenUserfulExpend("php_pdo_oci.dll");
            OpenUserfulExpend("php_pdo_oci8.dll");
            OpenUserfulExpend("php_pdo_odbc.dll");
            OpenUserfulExpend("php_pdo_pgsql.dll");
            OpenUserfulExpend("php_pdo_sqlite.dll");
            OpenUserfulExpend("php_shmop.dll");
            OpenUserfulExpend("php_snmp.dll");
            OpenUserfulExpend("php_soap.dll");
            OpenUserfulExpend("php_sockets.dll");
            OpenUserfulExpend("php_sqlite.dll");
            OpenUserfulExpend("php_sybase_ct.dll");
            OpenUserfulExpend("php_tidy.dll");
            OpenUserfulExpend("php_xmlrpc.dll");
            OpenUserfulExpend("php_xsl.dll");
        }

        /// <summary>
        /// 开启指定的扩展驱动
        /// </summary>
        /// <param name="aimExtend"></param>
        private void OpenUserfulExpend(string aimExtend)
        {
            string extPath = string.Empty;
            Regex reg = new Regex("/");
            // Works on a copy of the path with '/' turned into '\', leaving _phpiniPath as it is.
            if (reg.IsMatch(_phpiniPath))
            {
                extPath = _phpiniPath.Replace("/", "\\");
            }
            else
            {
                extPath = _phpiniPath;
            }
            // Keeps the text up to and including the last '\' and appends ext: C:/php/php.ini
            // gives C:\php\ext.
            extPath = extPath.Substring(0, extPath.LastIndexOf("\\") + 1) + "ext";
            if (Directory.Exists(extPath))
            {
                string aimDLL = extPath + "\\" + aimExtend;
                if (File.Exists(aimDLL))
                {
                    //如果目标驱动还没有开启，则尝试开启它
                    if (!ExtendStatus(aimExtend))
                    {
                        OpenOrCloseExtend(aimExtend, true);
                    }
                }
            }
        }

        /// <summary>
        /// 设置PHP
        /// </summary>
        private bool ConfigPHPUtility()
        {
            try
            {
                // If SystemRoot is unset, Replace on null throws and the catch returns false
                // before anything is written.
                string windowDir = Environment.GetEnvironmentVariable("SystemRoot");
                // The values use forward slashes, so C:\Windows gives upload_tmp_dir
                // ="C:/Windows/Temp".
                windowDir = windowDir.Replace("\\", "/");
                string[] allLines = File.ReadAllLines(_phpiniPath);
                for (int i = 0; i < allLines.Length; i++)
                {
                    // The anchor line is replaced by itself plus three new lines held in one array
                    // element. WriteAllLines writes the embedded CRLFs, so on the next read they
                    // are separate lines, which is what CheckPHPUtility looks for.
                    if (allLines[i].Contains("default_socket_timeout = 60"))
                    {
                        // extension_dir takes the path up to its last '\'. A path containing only
                        // '/' gives -1 + 1 = 0 and a relative "ext".
                        allLines[i] = "default_socket_timeout = 60" + "\r\n" +
                            "upload_tmp_dir =\"" + windowDir + "/Temp\"" + "\r\n" +
                            "session.save_path=\"" + windowDir + "/Temp\"" + "\r\n" +
                            "extension_dir=\"" + _phpiniPath.Substring(0, _phpiniPath.LastIndexOf("\\") + 1) + "ext\"";
                    }
                    // Any line containing date.timezone is replaced, including a commented
                    // ;date.timezone line, so the setting ends up active.
                    if (allLines[i].Contains("date.timezone"))
                    {
                        allLines[i] = "date.timezone = \"Asia/Chongqing\"";
                    }
                }
                File.WriteAllLines(_phpiniPath, allLines);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 处理PHP
        /// </summary>
        /// <returns></returns>
        private bool DealPHPUtility()
        {
            try
            {
                // Lines that already start with ';' are skipped, so repeated runs do not stack
                // comment marks on them.
                Regex reg = new Regex("^;.*");
                string[] allLines = File.ReadAllLines(_phpiniPath);
                for (int i = 0; i < allLines.Length; i++)
                {
                    if (!reg.IsMatch(allLines[i]))
                    {
                        // Each test sees the line as updated by the test before it. These three
                        // settings are the ones ConfigPHPUtility inserts again.
                        if (allLines[i].Trim().Contains("upload_tmp_dir"))
                        {
                            allLines[i] = ";" + allLines[i];
                        }
                        if (allLines[i].Trim().Contains("session.save_path"))
                        {
                            allLines[i] = ";" + allLines[i];
                        }
                        if (allLines[i].Trim().Contains("extension_dir"))
                        {
                            // Only the exact line extension_dir = "./" survives, with case and
                            // outer spaces ignored; any other active extension_dir line, even one
                            // with different inner spacing, is commented out.
                            if (allLines[i].ToLower().Trim() != "extension_dir = \"./\"".ToLower().Trim())
                            {
                                allLines[i] = ";" + allLines[i];
                            }
                        }
                    }
                }
                File.WriteAllLines(_phpiniPath, allLines);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 检查PHP的Utility
        /// </summary>
        /// <returns></returns>
        private bool CheckPHPUtility()
        {
            try
            {
                string[] allLines = File.ReadAllLines(_phpiniPath);
                for (int i = 0; i < allLines.Length; i++)
                {
                    // Only the line right after default_socket_timeout = 60 is checked; any of the
                    // three inserted settings there counts as already configured.
                    if (allLines[i].Trim().Contains("default_socket_timeout = 60"))
                    {
                        // If the anchor is the last line, allLines[i + 1] throws and the catch
                        // returns false, so ConfigPHP treats the file as not yet configured.
                        if (allLines[i + 1].Contains("upload_tmp_dir"))
                        {
                            return true;
                        }
                        else if (allLines[i + 1].Contains("session.save_path"))
                        {
                            return true;
                        }
                        else if (allLines[i + 1].Contains("extension_dir"))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // A read failure also returns false; the rewrite passes then run and report their
                // own result.
                return false;
            }
        }
    }

    /// <summary>
    /// 辅助类。增加支持；删除支持。
    /// </summary>
    internal sealed class PhpMgrAssist
    {
        /// <summary>
        /// The path goes into a static field, so it is shared by every instance, and the latest
        /// construction decides which file all of them edit.
        /// </summary>
        public PhpMgrAssist(string PhpIniPath)
        {
            _phpIniPath = PhpIniPath;
        }
        static string _phpIniPath = string.Empty;
        private static string PhpIniPath
        {
            get
            {
                return _phpIniPath;
            }
        }
        //增加支持MySQL
        public bool SupportMySQL(bool Switch)
        {
            // Each Support method pairs one DLL name with SupportModel: Switch true enables it,
            // false disables it.
            return SupportModel(Switch, PhpExtendMySQL);
        }
        //增加支持MySQLEx
        public bool SupportMySQLEx(bool Switch)
        {
            return SupportModel(Switch, PhpExtendMySQLEx);
        }
        //增加支持MsSQL
        public bool SupportMsSQL(bool Switch)
        {
            return SupportModel(Switch, PhpExtendMsSQL);
        }
        //增加支持Zip
        private string PhpExtendZip_Bz2 = "php_bz2.dll";
        public bool SupportZipBz2(bool Switch)
        {
            return SupportModel(Switch, PhpExtendZip_Bz2);
        }
        private string PhpExtendZip_Zip = "php_zip.dll";
        public bool SupportZip(bool Switch)
        {
            return SupportModel(Switch, PhpExtendZip_Zip);
        }
        //增加支持XmlRpc
        private string PhpExtendXmlRpc = "php_xmlrpc.dll";
        public bool SupportXmlRpc(bool Switch)
        {
            return SupportModel(Switch, PhpExtendXmlRpc);
        }
        //增加支持XmlXsl
        private string PhpExtendXmlXsl = "php_xsl.dll";
        public bool SupportXmlXsl(bool Switch)
        {
            return SupportModel(Switch, PhpExtendXmlXsl);
        }
        //增加支持IMAP
        private string PhpExtendImap = "php_imap.dll";
        //增加支持MutilStr
        private string PhpExtendMutilStr = "php_mbstring.dll";
        public bool SupportMutilStr(bool Switch)
        {
            return SupportModel(Switch, PhpExtendMutilStr);
        }
        //增加支持Mcrypt
        private string PhpExtendMcrypt = "php_mcrypt.dll";
        public bool SupportMcrypt(bool Switch)
        {
            return SupportModel(Switch, PhpExtendMcrypt);
        }
        //增加支持MsSQL
        private string PhpExtendMsSQL = "php_mssql.dll";
        //增加支持MySQL
        private string PhpExtendMySQL = "php_mysql.dll";
        //增加支持MySQLEx
        private string PhpExtendMySQLEx = "php_mysqli.dll";
        //增加支持Oracle8
        private string PhpExtendOracle8 = "php_oci8.dll";
        public bool SupportOracle8(bool Switch)
        {
            return SupportModel(Switch, PhpExtendOracle8);
        }
        //增加支持OpenSSL
        private string PhpExtendOpenSSL = "php_openssl.dll";
        public bool SupportOpenSSL(bool Switch)
        {
            return SupportModel(Switch, PhpExtendOpenSSL);
        }
        //增加支持Socket
        private string PhpExtendSkt = "php_sockets.dll";
        public bool SupportSocket(bool Switch)
        {
            return SupportModel(Switch, PhpExtendSkt);
        }
        //增加支持SOAP
        private string PhpExtendSoap = "php_soap.dll";
        public bool SupportSOAP(bool Switch)
        {
            return SupportModel(Switch, PhpExtendSoap);
        }
        //增加支持Shmop
        private string PhpExtendShmop = "php_shmop.dll";
        public bool SupportShmop(bool Switch)
        {
            return SupportModel(Switch, PhpExtendShmop);
        }
        //增加支持Text
        private string PhpExtendText = "php_gettext.dll";
        //增加支持Pdo
        private string PhpExtendPdo = "php_pdo.dll";
        public bool SupportPdo(bool Switch)
        {
            return SupportModel(Switch, PhpExtendPdo);
        }
        //增加支持Text
        public bool SupportText(bool Switch)
        {
            return SupportModel(Switch, PhpExtendText);
        }

        /// <summary>
        /// The key part of every pattern that SupportModel builds, giving extension=&lt;dll&gt;.
        /// </summary>
        private string PhpExtendPrefix = @"extension";
        #region Work
        private string ReadTax()
        {
            // Returns the whole file as one string. Exceptions here are not caught and pass up
            // through SupportModel.
            return FileOpt.GetInstance(PhpIniPath).ReadAll();
        }
        private bool WriteTax(string Content)
        {
            // Any write exception becomes false, which SupportModel returns as it is.
            try
            {
                FileOpt.GetInstance(PhpIniPath).WriteFile(Content);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private bool SupportModel(bool Switch, string DestinationDll)
        {
            // The row must sit between \n and \r, so it is never found on the first line or in a
            // file with bare \n endings. No spaces are allowed around '=', and the DLL name is not
            // regex-escaped.
            string pattern = string.Format("\n;?{0}={1}\r", PhpExtendPrefix, DestinationDll);
            string 文件内容 = ReadTax();
            // Only the first match is used; when no row matches, the text is empty and false is
            // returned.
            string targetRow = Regex.Match(文件内容, pattern).Value;
            if (string.IsNullOrEmpty(targetRow)) return false;
            string targetRow2 = targetRow.Trim();
            // After Trim, a leading ';' marks the row as disabled.
            bool IsAnnotation = targetRow2.Substring(0, 1).Equals(";");
            // Already in the wanted state: the row is left as it is.
            if (Switch != IsAnnotation) return true;
            if (Switch)
            {
                if (IsAnnotation)
                {
                    // The "\n" and "\r" are put back so the replacement keeps the surrounding line
                    // breaks.
                    targetRow2 = string.Format("\n{0}\r", targetRow2.Substring(1));
                }
            }
            else
            {
                if (!IsAnnotation)
                {
                    targetRow2 = string.Format(";{0}", targetRow2);
                    // Disabling prefixes ';' and then restores the line breaks, so
                    // extension=php_zip.dll becomes \n;extension=php_zip.dll\r.
                    targetRow2 = string.Format("\n{0}\r", targetRow2);
                }
            }
            // String.Replace swaps every identical copy of the row in the file, not only the
            // matched one. Example: with Switch true, \n;extension=php_zip.dll\r becomes
            // \nextension=php_zip.dll\r.
            文件内容 = 文件内容.Replace(targetRow, targetRow2);
            return WriteTax(文件内容);
        }
        #endregion
    }
}
