/*
 * Applies Windows hardening steps, each as one independent call that returns a status string,
 * usually "true". Firewall ports are opened, checked and removed through the Windows Firewall COM
 * manager. The other steps edit registry values, unregister scripting components with regsvr32,
 * disable a firewall port with netsh, add an IIS script mapping through ADSI, and set drive ACLs
 * with cacls. Shell commands go through a hidden cmd.exe fed on standard input. The class keeps no
 * state, and Instance returns a new object each time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Collections;
using System.ServiceProcess;
using Microsoft.Win32;
using System.IO;
using System.DirectoryServices;
using NetFwTypeLib;

namespace Cysafen.Knight.Core.Security
{
    public class SafeSecurity
    {

        public static SafeSecurity Instance
        {
            get
            {
                return new SafeSecurity();
            }
        }



        /// <summary>
        /// 开放端口
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="port">端口</param>
        /// <param name="protocal">协议类型</param>
        /// <returns></returns>
        public string NetFwAddPorts(string name, int port, string protocal)
        {
            string restr = "";
            // Opens the current firewall profile through HNetCfg.FwMgr. The port object comes from
            // HNetCfg.FwOpenPort and is filled in before the existence check.
            Type type = Type.GetTypeFromProgID("HNetCfg.FwMgr");
            NetFwTypeLib.INetFwMgr openPorts = (NetFwTypeLib.INetFwMgr)Activator.CreateInstance(type);
            NetFwTypeLib.INetFwOpenPort openPort = (NetFwTypeLib.INetFwOpenPort)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwOpenPort"));
            openPort.Name = name;
            openPort.Port = port;
            // The protocol comparison is case-insensitive, and any value other than TCP, such as
            // udp or icmp, is stored as UDP. Example: (web, 8080, tcp) opens TCP 8080 to all
            // scopes.
            if (protocal.ToUpper() == "TCP")
            {
                openPort.Protocol = NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
            }
            else
            {
                openPort.Protocol = NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP;
            }
            openPort.Scope = NetFwTypeLib.NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
            openPort.Enabled = true;
            // A port already open for the same protocol is left as it is and reported as Already
            // exists. Name and scope are not compared.
            if (!Exsits(port, protocal))
            {
                openPorts.LocalPolicy.CurrentProfile.GloballyOpenPorts.Add(openPort);
                restr = "true";
            }
            else
            {
                restr = "Already exists";
            }

            return restr;
        }


        /// <summary>
        /// 是否存在指定端口
        /// </summary>
        /// <param name="port"></param>
        /// <param name="protocal"></param>
        /// <returns></returns>
        public bool Exsits(int port, string protocal)
        {


            Type type = Type.GetTypeFromProgID("HNetCfg.FwMgr");
            NetFwTypeLib.INetFwMgr openPorts = (NetFwTypeLib.INetFwMgr)Activator.CreateInstance(type);
            // This port object only carries the port and protocol to compare and is never added.
            // The match uses port and protocol alone over the current profile's globally open
            // ports.
            NetFwTypeLib.INetFwOpenPort openPort = (NetFwTypeLib.INetFwOpenPort)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwOpenPort"));

            openPort.Port = port;
            if (protocal.ToUpper() == "TCP")
            {
                openPort.Protocol = NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
            }
            else
            {
                openPort.Protocol = NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP;
            }
            openPort.Scope = NetFwTypeLib.NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
            openPort.Enabled = true;

            bool exsits = false;
            foreach (NetFwTypeLib.INetFwOpenPort tp in openPorts.LocalPolicy.CurrentProfile.GloballyOpenPorts)
            {
                if (tp.Port == openPort.Port && tp.Protocol == openPort.Protocol)
                {
                    exsits = true;
                    break;
                }
            }

            return exsits;
        }

        /// <summary>
        /// 删除端口
        /// </summary>
        /// <param name="port">端口</param>
        /// <param name="protocal">协议类型</param>
        /// <returns></returns>
        public string NetFwDelApps(int port, string protocal)
        {
            string restr = "";
            Type type = Type.GetTypeFromProgID("HNetCfg.FwMgr");
            NetFwTypeLib.INetFwMgr openPorts = (NetFwTypeLib.INetFwMgr)Activator.CreateInstance(type);
            // Removal happens only when Exsits finds the port. A port that is not found returns
            // "false " with a trailing space, which callers comparing strings must match.
            if (Exsits(port, protocal))
            {
                if (protocal.ToUpper() == "TCP")
                {
                    openPorts.LocalPolicy.CurrentProfile.GloballyOpenPorts.Remove(port, NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
                    restr = "true";
                }
                else
                {
                    openPorts.LocalPolicy.CurrentProfile.GloballyOpenPorts.Remove(port, NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP);
                    restr = "true";
                }
            }
            else
            {
                restr = "false ";
            }

            return restr;

        }

        public void OperPro(string str)
        {
            // Starts cmd.exe from the search path, types the command and exit, and waits for cmd
            // to end. The redirected output is never read, so no result reaches the caller.
            global::System.Diagnostics.Process p = new global::System.Diagnostics.Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;        //是否使用操作系统shell启动
            p.StartInfo.RedirectStandardInput = true;   //接受来自调用程序的输入信息
            p.StartInfo.RedirectStandardOutput = true;  //由调用程序获取输出信息
            p.StartInfo.CreateNoWindow = true;          //不显示程序窗口
            p.Start();
            p.StandardInput.WriteLine(str);
            p.StandardInput.WriteLine("exit");
            p.WaitForExit();
            p.Close();
        }

        /// <summary>
        /// 限制WSH
        /// </summary>
        /// <returns></returns>
        public string DelWscript()
        {
            string restr = "";
            // /u unregisters the component and /s suppresses regsvr32's dialog. The outcome is not
            // checked, so true is returned regardless.
            string cmd = @"regsvr32 /u /s wshom.ocx";
            OperPro(cmd);
            restr = "true";
            return restr;
        }

        /// <summary>
        /// 限制 SHELL
        /// </summary>
        /// <returns></returns>
        public string Delhell()
        {
            // Same pattern for shell32.dll: it is unregistered silently and the outcome is not
            // checked.
            string cmd = @"regsvr32  /u /s shell32.dll";
            OperPro(cmd);
            return "true";
        }

        /// <summary>
        /// 限制共享
        /// </summary>
        /// <returns></returns>
        public string Close445()
        {
            // Walks HKLM\SYSTEM\CurrentControlSet\Services\NetBT\Parameters, opening only the last
            // key writable, and sets SMBDeviceEnabled to DWORD 0. A missing key anywhere in the
            // chain throws, since there is no catch.
            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey reg1 = reg.OpenSubKey(@"SYSTEM", false);
            Microsoft.Win32.RegistryKey reg2 = reg1.OpenSubKey(@"CurrentControlSet", false);
            Microsoft.Win32.RegistryKey reg3 = reg2.OpenSubKey(@"Services", false);
            Microsoft.Win32.RegistryKey reg4 = reg3.OpenSubKey("netBT", false);
            Microsoft.Win32.RegistryKey reg5 = reg4.OpenSubKey(@"Parameters", true);
            reg5.SetValue("SMBDeviceEnabled", 0, Microsoft.Win32.RegistryValueKind.DWord);
            reg.Close();
            return "true";
        }

        public string Close139()
        {
            // Uses the netsh firewall context to disable the port 139 opening for all protocols,
            // scopes and profiles. Its output is not checked.
            string cmd = "netsh firewall set portopening protocol = ALL port = 139 name = 139 mode = DISABLE scope = ALL profile = ALL";
            OperPro(cmd);
            return "true";
        }
        /// <summary>
        /// 判断是不是存在iis服务
        /// </summary>
        /// <returns></returns>
        public bool ExistIIS()
        {
            bool restr;
            // Same existence test as ServiceHelper.ExistService, but for W3SVC and without the
            // registry fallback, so any failure reads as not installed.
            global::System.ServiceProcess.ServiceController service = new global::System.ServiceProcess.ServiceController("W3SVC");
            try
            {
                restr = !string.IsNullOrEmpty(service.ServiceName);
            }
            catch
            {
                restr = false;
            }
            finally
            {
                service.Close();
            }
            return restr;
        }
        /// <summary>
        /// 断开IIS关联脚本
        /// </summary>
        /// <returns></returns>
        public string AccessDown()
        {
            string restr = "";
            try
            {
                // An empty c:\a.dll is created if absent, because the mapping below points .mdb at
                // that path.
                string path = "c:\\a.dll";
                if (!File.Exists(path))
                {
                    FileStream fs = new FileStream("c:\\a.dll", FileMode.Create, FileAccess.Write);
                    fs.Close();
                }
                // Targets the root of IIS site 1 through the ADSI IIS provider.
                string ip = "IIS://localhost/w3svc/1/Root";
                DirectoryEntry directoryentry = new DirectoryEntry(ip);
                // ScriptMaps is read as an object array and copied into a list, where each entry
                // is one "extension, path, flags" string.
                ArrayList array = new ArrayList((object[])directoryentry.Properties["ScriptMaps"].Value);
                bool guoq = false;
                for (int i = 0; i < array.Count; i++)
                {
                    object we = array[i];
                    // The duplicate test is an exact string match, so an entry with different
                    // spacing or letter case is not recognised and a second one is added.
                    if (we.ToString() == ".mdb, c:\\a.dll,5")
                    {
                        
                        guoq = true;
                        restr = "true";
                    }
                }
                if (guoq == false)
                {
                    array.Add(".mdb, c:\\a.dll,5");
                    restr = "true";
                }
                //把array里的内容赋值给“映射”
                directoryentry.Properties["ScriptMaps"].Value = array.ToArray();
                directoryentry.CommitChanges();
                directoryentry.Dispose();
            }
            catch (Exception ex)
            {
                // Any failure in the file, ADSI or commit steps returns false.
                restr = "false";
            }

            return restr;
        }

        /// <summary>
        /// 禁用Dcom
        /// </summary>
        /// <returns></returns>
        public string DisableDcom()
        {
            // Sets EnableDCOM under HKLM\SOFTWARE\Microsoft\OLE to the string N. Only the OLE key
            // is opened writable, and a missing key throws.
            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey reg1 = reg.OpenSubKey(@"SOFTWARE", false);
            Microsoft.Win32.RegistryKey reg2 = reg1.OpenSubKey(@"MICROSOFT", false);
            Microsoft.Win32.RegistryKey reg3 = reg2.OpenSubKey(@"OLE", true);
            reg3.SetValue("EnableDCOM", "N", Microsoft.Win32.RegistryValueKind.String);
            reg.Close();

            return "true";
        }
        /// <summary>
        /// 磁盘权限
        /// </summary>
        /// <param name="dish"></param>
        /// <param name="acces"></param>
        /// <returns></returns>
        public string Diskaccess(string dish, string acces)
        {
            // Only the drive is screened, because it alone enters the command; acces just selects
            // a case. A rejected drive returns an empty string before cmd starts.
            if (dish != null && dish.IndexOfAny(new char[] { '&', '|', '<', '>', '^', '"', '%', '\r', '\n' }) >= 0)
            {
                return "";
            }
            global::System.Diagnostics.Process p = new global::System.Diagnostics.Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;        //是否使用操作系统shell启动
            p.StartInfo.RedirectStandardInput = true;   //接受来自调用程序的输入信息
            p.StartInfo.RedirectStandardOutput = true;  //由调用程序获取输出信息
            p.StartInfo.CreateNoWindow = true;          //不显示程序窗口
            p.Start();
            string restr = "";
            // Example: dish D: with 读取 runs echo y|cacls D:\ /p everyone:r. Full control uses f,
            // write uses c and deny uses /d everyone. An access value outside these four cases
            // returns an empty string.
            switch (acces)
            {
                case "完全控制":
                    // /p replaces the existing ACL with one Everyone entry instead of adding to
                    // it; the Y/N answer cacls asks for is piped in.
                    p.StandardInput.WriteLine("echo y|cacls " + dish + "\\ /p everyone:f");
                    p.StandardInput.WriteLine("exit");
                    p.WaitForExit();
                    p.Close();
                    restr = "true";
                    break;
                case "读取":
                    p.StandardInput.WriteLine("echo y|cacls " + dish + "\\ /p everyone:r");
                    p.StandardInput.WriteLine("exit");
                    p.WaitForExit();
                    restr = "true";
                    p.Close();
                    break;
                case "写入":
                    p.StandardInput.WriteLine("echo y|cacls " + dish + "\\ /p everyone:c");
                    p.StandardInput.WriteLine("exit");
                    p.WaitForExit();
                    restr = "true";
                    p.Close();
                    break;
                case "禁止访问":
                    p.StandardInput.WriteLine("echo y|cacls " + dish + "\\ /d everyone");
                    p.StandardInput.WriteLine("exit");
                    p.WaitForExit();
                    restr = "true";
                    p.Close();
                    break;
                default:
                    break;
            }

            return restr;
        }


        /// <summary>
        /// 进行共享
        /// </summary>
        /// <returns></returns>
        public string ProShare()
        {
            // Sets AutoShareServer and AutoShareWks to DWORD 0 under LanmanServer\Parameters,
            // which turns off the automatic administrative shares. Registry value names are
            // case-insensitive, so AutoSharewks names the same value. A missing key in the chain
            // throws.
            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey reg1 = reg.OpenSubKey(@"SYSTEM", false);
            Microsoft.Win32.RegistryKey reg2 = reg1.OpenSubKey(@"CurrentControlSet", false);
            Microsoft.Win32.RegistryKey reg3 = reg2.OpenSubKey(@"Services", false);
            Microsoft.Win32.RegistryKey reg4 = reg3.OpenSubKey("LanmanServer", false);
            Microsoft.Win32.RegistryKey reg5 = reg4.OpenSubKey(@"Parameters", true);
            reg5.SetValue("AutoShareServer", 0, Microsoft.Win32.RegistryValueKind.DWord);
            reg5.SetValue("AutoSharewks", 0, Microsoft.Win32.RegistryValueKind.DWord);
            reg.Close();
            return "true";
        }
    }
}
