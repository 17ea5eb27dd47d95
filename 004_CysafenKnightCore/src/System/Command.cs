/*
 * Starts child processes hidden and without a shell window. The two RunCommand overloads launch
 * cmd.exe from the system folder, feed it lines through redirected standard input followed by
 * exit, and return everything the shell printed. RunExecuteCommand and RunExecuteCommands run a
 * given program in the same way and return its output. RunExecuteCmd only starts a program and
 * returns at once. Only standard output is captured, since standard error is never redirected.
 */
using System;
using System.Diagnostics;

namespace Cysafen.Knight.Core.System
{
    public static class Command
    {

        /// <summary>
        /// 执行CMD语法
        /// </summary>
        public static string RunCommand(string cmd)
        {
            Process p = new Process();
            // Uses the full path in the system folder, so no other cmd.exe found on PATH is
            // started.
            p.StartInfo.FileName = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\cmd.exe";
            // UseShellExecute must be false for the standard streams to be redirected.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
            p.StandardInput.WriteLine(cmd);
            // Without exit, cmd would keep waiting on standard input, its output would never end,
            // and ReadToEnd would not return.
            p.StandardInput.WriteLine("exit");
            // Reading everything before WaitForExit keeps a full output pipe from blocking the
            // child. The text includes cmd's banner and prompt lines as well as the command
            // output.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Close();
            return output;
        }

        /// <summary>
        /// 执行CMD语法并返回输出结果
        /// </summary>
        public static string RunCommand(string[] cmdLines)
        {
            Process p = new Process();
            p.StartInfo.FileName = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
            // All lines run in order in one shell, so a cd in one line applies to the lines after
            // it.
            foreach (var command in cmdLines)
            {
                p.StandardInput.WriteLine(command);
            }
            p.StandardInput.WriteLine("exit");
            string rlt= p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Close();
            return rlt;
        }

        /// <summary>
        /// 执行EXE并返回输出结果
        /// </summary>
        /// <param name="exeFile">可执行文件</param>
        /// <param name="args">命令参数</param>
        /// <returns>返回输出文件</returns>
        public static string RunExecuteCommand(string exeFile, string args)
        {
            Process p = new Process();
            p.StartInfo.FileName = exeFile;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.Arguments = args;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Close();

            return output;
        }
       
        /// <summary>
        /// 只执行EXE
        /// </summary>
        /// <param name="exeFile">可执行文件</param>
        /// <param name="args">命令参数</param>
        public static void RunExecuteCmd(string exeFile, string args)
        {
            Process p = new Process();
            p.StartInfo.FileName = exeFile;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.Arguments = args;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Nothing waits for the process, so the caller gets neither output nor an exit code,
            // and the program keeps running after this returns.
            p.Start();
        }

        /// <summary>
        /// 执行EXE并返回输出结果
        /// </summary>
        /// <param name="exeFile">可执行文件</param>
        /// <param name="args">命令参数</param>
        /// <returns>返回输出文件</returns>
        public static string RunExecuteCommands(string exeFile, string args, params string[] cmds)
        {
            Process p = new Process();
            p.StartInfo.FileName = exeFile;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.Arguments = args;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();

            // No exit line is sent and standard input is not closed, so ReadToEnd returns only
            // once the program ends on its own after reading cmds.
            foreach (var cmd in cmds)
            {
                p.StandardInput.WriteLine(cmd);
            }
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Close();
            return output;
        }
    }
}
