/*
 * Rejects SOAP requests that lack a valid credential header: once a message has been deserialized,
 * ProcessMessage scans its headers for a UserHeader whose name and password equal two configured
 * values, and throws when none does. No per-instance state is kept, so the initializer methods
 * return values that Initialize ignores.
 */
using System;
using System.Web.Configuration;
using System.Web.Services.Protocols;

namespace Cysafen.Knight.InnerService.SoapHandler
{
    public class KnightSoapExtension : SoapExtension
    {
        public override object GetInitializer(Type serviceType)
        {
            // The returned type is handed to Initialize, which discards it.
            return GetType();
        }

        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return null;
        }

        //初始化
        public override void Initialize(object initializer)
        {
        }
 
        public override void ProcessMessage(SoapMessage message)
        {
            //获取输入发起的消息
            if(message .Stage == SoapMessageStage.AfterDeserialize )
            {
                // Stays false unless some header matches, so a message with no headers fails.
                bool check = false;
                // The account is read from Web.config's appSettings, so it can be changed there;
                // without both settings no header passes.
                string userName = WebConfigurationManager.AppSettings["WebServiceUserName"];
                string password = WebConfigurationManager.AppSettings["WebServicePassword"];
                // Non-UserHeader entries are skipped, and the first matching header ends the scan.
                foreach (SoapHeader s in message.Headers)
                {
                    if (s is UserHeader)
                    {
                        UserHeader uh = (UserHeader)s;
                        if(userName != null && password != null && uh.UserName == userName && uh.Password == password)
                        {
                            check = true;
                            break;
                        }
                    }
                }
                if(!check)
                {
                    // Throwing at this stage stops the request before the web method runs.
                    throw new Exception("用户名、密码错误");
                }
            }
        }
    }
}
