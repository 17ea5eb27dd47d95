/*
 * Inbound SOAP header carrying a user name and password, bound to the service's _Uh field; each
 * value stays null when the client omits it.
 */
using System.Web.Services.Protocols;

namespace Cysafen.Knight.InnerService.SoapHandler
{
    /// <summary>
    /// SOAP的用户名密码的Header
    /// </summary>
    public class UserHeader : SoapHeader
    {
        private string _UserName;

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        private string _Password;

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
    }
}
