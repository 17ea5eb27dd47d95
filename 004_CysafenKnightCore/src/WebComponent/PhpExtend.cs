/*
 * Names the PHP extension modules; their values follow declaration order, from Mcrypt at 0 to
 * ZipBz2 at 15.
 */
namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// PHP扩展模块
    /// </summary>
    public enum PhpExtend
    {
        Mcrypt,
        MsSQL,
        MutilStr,
        MySQL,
        MySQLEx,
        OpenSSL,
        Oracle8,
        Pdo,
        Shmop,
        SOAP,
        Socket,
        Text,
        XmlRpc,
        XmlXsl,
        Zip,
        ZipBz2
    }
}
