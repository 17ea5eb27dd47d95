/*
 * Runs the service manager's entry point in-process with command arguments and captures what it
 * prints. The tests check that the port, IP and MAC limits and root path are stored under the
 * KnightService key and read back. The key is deleted before and after each test, so every test
 * starts from defaults.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace Knight.Tests
{
    public class ServiceManagerTests : IDisposable
    {
        private const string Key = @"SYSTEM\CurrentControlSet\Services\KnightService";

        public ServiceManagerTests()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
        }

        private static string Run(params string[] args)
        {
            // Loads the assembly by name and calls its Main; console output is redirected for the
            // call and restored in finally, even when Main throws.
            MethodInfo main = Assembly.Load("Cysafen.Knight.ServiceManager").EntryPoint;
            TextWriter old = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString().Trim();
        }

        [Fact]
        public void SettingsAreKeptInTheServiceKey()
        {
            // With no key the port reads 52188; setting a port prints True and later reads return
            // the new value.
            Assert.Equal("52188", Run("port"));
            Assert.Equal("True", Run("port", "6000"));
            Assert.Equal("6000", Run("port"));

            Assert.Equal(string.Empty, Run("limitip"));
            Run("limitip", "127.0.0.9");
            Run("limitmac", "00-11-22-33-44-55");
            Run("rootpath", "/srv/knight");
            Assert.Equal("127.0.0.9", Run("limitip"));
            Assert.Equal("00-11-22-33-44-55", Run("limitmac"));
            Assert.Equal("/srv/knight", Run("rootpath"));
        }

        [Fact]
        public void UnusablePortFallsBackToDefault()
        {
            // A stored negative port is not used; reading gives 52188 again.
            Registry.LocalMachine.CreateSubKey(Key).SetValue("PortNumber", "-5");
            Assert.Equal("52188", Run("port"));
        }
    }
}
