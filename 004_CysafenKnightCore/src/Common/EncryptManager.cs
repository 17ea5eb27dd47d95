using System;

namespace Cysafen.Knight.Core.Common
{
    /// <summary>
    /// 登录信息加密：Knight.config 中的 Author/AuthorPwd 保存的是加密后的值
    /// </summary>
    public class EncryptManager
    {
        /// <summary>
        /// 加密用户名或密码(MD5，同一输入总得到同一输出，以便与配置中的值比较)
        /// </summary>
        /// <param name="keyStr"></param>
        /// <returns></returns>
        public static string EncryptTokenForPassword(string keyStr)
        {
            return global::System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(keyStr, "MD5");
        }
    }
}
