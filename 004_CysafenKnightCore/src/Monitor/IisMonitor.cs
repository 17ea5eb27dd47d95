/*
 * Internal class with only an empty parameterless constructor.
 */
using System.Management;
using Cysafen.Knight.Core.System;
using Microsoft.Win32;

namespace Cysafen.Knight.Core.Monitor
{
    internal class IisMonitor
    {
        public IisMonitor()
        {
            
        }
    }

}
