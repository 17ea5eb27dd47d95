/*
 * Reads and writes values under a registry root chosen at construction, and derives a service's
 * executable path from the ImagePath value under the Services key. Both path readers go through
 * GetRegVal, so a missing service or value gives the empty default rather than an exception.
 */
using System;
using Microsoft.Win32;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 注册表根键
    /// </summary>
    public enum RegisterType
    {
        LocalMachine
    }

    /// <summary>
    /// 注册表读写
    /// </summary>
    public class Register
    {
        /// <summary>
        /// 服务的注册表项
        /// </summary>
        private const string ServicesKeyPath = @"SYSTEM\CurrentControlSet\Services\";

        /// <summary>
        /// Assigned in the constructor when the type is LocalMachine, which is the only member of
        /// RegisterType; every method opens keys through it.
        /// </summary>
        private RegistryKey _Root;

        public Register(RegisterType type)
        {
            if (type == RegisterType.LocalMachine)
            {
                _Root = Registry.LocalMachine;
            }
        }

        /// <summary>
        /// 读取值，项或值不存在时返回defaultValue
        /// </summary>
        public string GetRegVal(string path, string key, string defaultValue)
        {
            using (RegistryKey rk = _Root.OpenSubKey(path))
            {
                // A missing key (rk is null) and a missing value both become null, so the default
                // covers both cases; non-string data such as a DWORD is returned through ToString.
                object value = rk == null ? null : rk.GetValue(key);
                return value == null ? defaultValue : value.ToString();
            }
        }

        /// <summary>
        /// 写入值，项不存在时创建
        /// </summary>
        public void SetRegVal(string path, string key, object value, RegistryValueKind kind)
        {
            // CreateSubKey opens the key writable and creates any missing levels of path.
            using (RegistryKey rk = _Root.CreateSubKey(path))
            {
                rk.SetValue(key, value, kind);
            }
        }

        /// <summary>
        /// 服务的可执行文件：ImagePath中引号内的部分，不带引号时取到.exe为止（去掉参数）；服务不存在时返回空字符串
        /// </summary>
        public string GetExecPath(string serviceName)
        {
            string imagePath = GetRegVal(ServicesKeyPath + serviceName, "ImagePath", string.Empty).Trim();
            if (imagePath.StartsWith("\""))
            {
                // Example: "C:\svc\a.exe" -k x gives C:\svc\a.exe; with no closing quote,
                // everything after the opening quote is returned.
                int end = imagePath.IndexOf('"', 1);
                return end > 0 ? imagePath.Substring(1, end - 1) : imagePath.Substring(1);
            }
            // Unquoted example: C:\svc\a.EXE -k x matches at index 8 ignoring case, and
            // Substring(0, 12) keeps the text through the extension; without .exe the whole
            // trimmed value is returned.
            int exe = imagePath.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            return exe >= 0 ? imagePath.Substring(0, exe + 4) : imagePath;
        }

        /// <summary>
        /// 服务的ImagePath整个值（去掉两端引号）；服务不存在时返回空字符串
        /// </summary>
        public string GetExecPath2(string serviceName)
        {
            // Unlike GetExecPath, arguments stay, and Trim('"') strips quotes only at both ends,
            // so "C:\a.exe" -k becomes C:\a.exe" -k.
            return GetRegVal(ServicesKeyPath + serviceName, "ImagePath", string.Empty).Trim().Trim('"');
        }
    }
}
