/*
 * Attaches KnightSoapExtension to individual web methods: ExtensionType names the extension the
 * SOAP pipeline creates, and Priority, 1 unless set, orders it among other extensions.
 */
using System;
using System.Web.Services.Protocols;

namespace Cysafen.Knight.InnerService.SoapHandler
{
    [AttributeUsage(AttributeTargets.Method)]
    public class KnightSoapExtensionAttribute : SoapExtensionAttribute
    {
        private int _Priority = 1;

        public override Type ExtensionType
        {
            get { return typeof(KnightSoapExtension); }
        }

        public override int Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }
    }
}
