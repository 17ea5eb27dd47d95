/*
 * Runs one command line through the Windows command interpreter in a hidden child process with no
 * window, and returns everything it wrote to standard output. The command goes in on standard
 * input, followed by exit, so the interpreter ends after it. That lets the output be read to the
 * end before the process is awaited.
 */
#region using

using System;
using System.IO;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.OleDb;
using System.Diagnostics;

#endregion

namespace Cysafen.Knight.Core.Common.Utility
{
    public class Security
    {
        public static string RunDosCmd(string cmd)
        {
            string result = "";
            string systemPath=Environment.GetEnvironmentVariable("SystemRoot");
            string f=systemPath + "\\system32\\cmd.exe";
            Process p = new Process();
            p.StartInfo.FileName = f;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
            p.StandardInput.WriteLine(cmd);
            p.StandardInput.WriteLine("exit");
            StreamReader reader = p.StandardOutput;
            result = reader.ReadToEnd();
            reader.Close();
            p.WaitForExit();
            p.Close();
            return result;
        }
    }
}
