/*
 * Hands out one shared log4net logger, created lazily under a double-checked lock. The type passed
 * on the first call names the logger, and later calls get the same instance whatever type they
 * pass.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Security.Cryptography;
using log4net;

namespace Cysafen.Knight.Core
{
    public class Log
    {
        private static ILog log = null;
        private static object _Obj = new object();

        public static ILog GetInstance(Type type)
        {
            if (log == null)
            {
                lock (_Obj)
                {
                    if (log == null)
                    {
                        log = LogManager.GetLogger(type);
                    }
                }
            }
            return log;
        }

       
    }

}
