/*
 * Reads a command word and an optional value from the command line, calls the matching
 * Configuration method and prints what it returns. For port, limitip, limitmac and rootpath,
 * leaving out the value reads the setting and giving it writes the setting. The process exits with
 * 0 for any known command and with 1 after printing usage.
 */
using System;

namespace Cysafen.Knight.ServiceManager
{
    /// <summary>
    /// Runs one Configuration call from the command line and prints its result.
    /// </summary>
    internal class Program
    {
        private static int Main(string[] args)
        {
            // ToLowerInvariant lets "PORT" and "port" match the same case. With no arguments,
            // command is empty and control falls to the usage text.
            string command = args.Length > 0 ? args[0].ToLowerInvariant() : string.Empty;
            string value = args.Length > 1 ? args[1] : null;
            switch (command)
            {
                case "port":
                    // The cast to object gives both branches of ?: one type. For example, "port
                    // 8080" parses 8080 and prints the result of SetPortNumber. A value that is
                    // not a number makes int.Parse throw.
                    Console.WriteLine(value == null ? (object)Configuration.GetPortNumber() : Configuration.SetPortNumber(int.Parse(value)));
                    break;
                case "limitip":
                    Console.WriteLine(value == null ? (object)Configuration.GetLimitIP() : Configuration.SetLimitIP(value));
                    break;
                case "limitmac":
                    Console.WriteLine(value == null ? (object)Configuration.GetMAC() : Configuration.SetLimitMAC(value));
                    break;
                case "rootpath":
                    Console.WriteLine(value == null ? (object)Configuration.GetRootPath() : Configuration.SetRootPath(value));
                    break;
                case "install":
                    // InstallService returns nothing, so the program prints True once the call has
                    // finished without throwing.
                    Configuration.InstallService();
                    Console.WriteLine(true);
                    break;
                case "exists":
                    Console.WriteLine(Configuration.ExistService());
                    break;
                case "start":
                    Console.WriteLine(Configuration.Start());
                    break;
                case "stop":
                    Console.WriteLine(Configuration.Stop());
                    break;
                case "running":
                    Console.WriteLine(Configuration.IsRunning());
                    break;
                default:
                    Console.WriteLine("usage: Cysafen.Knight.ServiceManager.exe port|limitip|limitmac|rootpath [value] | install|exists|start|stop|running");
                    return 1;
            }
            return 0;
        }
    }
}
