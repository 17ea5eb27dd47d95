/*
 * Picks the site manager for a web server type. IIS gets an IIS6 or IIS7 manager chosen from the
 * Windows major version, while Apache and Nginx get the manager instance for their controller's
 * root path. A type already found in the cache is returned from there; WebSite stays null for the
 * parameterless constructor and for any unhandled type.
 */
using System;
using System.Collections.Generic;
using Cysafen.Knight.Core.WebComponent;

namespace Cysafen.Knight.Core
{
    public class WebSiteController
    {
        private WebSvrSites Site;

        private static Dictionary<WebSvrType, WebSvrSites> cache = new Dictionary<WebSvrType, WebSvrSites>();

        public WebSiteController() { }

        public WebSiteController(WebSvrType type)
        {
            if (cache.ContainsKey(type))
            {
                Site = cache[type];
                return;
            }

            switch (type)
            {
                case WebSvrType.IIS:
                    // Version returns "6" for Windows major version 5 and "7" for 6 or higher, so
                    // major 6 selects IIS7Manager. Any lower major version yields an empty string,
                    // and int.Parse then throws a FormatException.
                    int value = int.Parse(Version());
                    switch (value)
                    {
                        case 5:
                        case 6:
                            Site = new IIS6Manager();
                            break;

                        case 7:
                            Site = new IIS7Manager();
                            break;
                    }
                    break;

                case WebSvrType.Apache:
                    Site = ApacheManager.GetInstance(Cysafen.Knight.Core.WebComponent.ApacheController.Instance.GetRootPath());
                    break;

                case WebSvrType.Nginx:
                    Site = NginxManager.GetInstance(NginxController.Instance.GetRootPath());
                    break;
            }
        }

        public WebSvrSites WebSite
        {
            get { return Site; }
        }

        public string Version()
        {
            var result = string.Empty;
            var ver = Environment.OSVersion.Version;

            if (ver.Major == 5)
            {
                result = "6";
            }
            else if (ver.Major >= 6)
            {
                result = "7";
            }
            return result;
        }
    }
}
