// Stand-in for SevenZipSharp that hands the work to the `7z` command (Debian's p7zip-full): shared runner of the 7z command.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace SevenZip
{
    public abstract class SevenZipBase
    {
        /// <summary>
        /// Names the 7z.dll the real library loads. Nothing is loaded here: the 7z command does the work.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
        }

        /// <summary>
        /// A path as the 7z command on this machine takes it (Windows separators turned into '/').
        /// </summary>
        internal static string ToLocalPath(string path)
        {
            if (Path.DirectorySeparatorChar == '/')
                path = path.Replace('\\', '/');
            return Path.GetFullPath(path);
        }

        internal static string Quote(string arg)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in arg)
            {
                if (c == '"' || c == '\\' || c == '$' || c == '`')
                    sb.Append('\\');
                sb.Append(c);
            }
            return sb.Append('"').ToString();
        }

        /// <summary>
        /// Runs 7z with the given arguments (progress on stdout by -bsp1), calling progress with each
        /// new percentage from 0 to 100; throws when 7z ends with an error.
        /// </summary>
        internal void Run7z(string arguments, string workingDirectory, Action<byte> progress)
        {
            ProcessStartInfo psi = new ProcessStartInfo("7z", "-y -bso0 -bsp1 " + arguments);
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.StandardOutputEncoding = Encoding.UTF8;
            psi.StandardErrorEncoding = Encoding.UTF8;
            psi.CreateNoWindow = true;
            if (workingDirectory != null)
                psi.WorkingDirectory = workingDirectory;

            int last = 0;
            progress(0);
            using (Process p = Process.Start(psi))
            {
                // No password is given: an encrypted archive makes 7z ask on stdin, which is closed.
                p.StandardInput.Close();
                Task<string> errors = p.StandardError.ReadToEndAsync();

                // 7z redraws its progress line with backspaces: "  42% 3 + name".
                StringBuilder segment = new StringBuilder();
                char[] buf = new char[1024];
                int n;
                while ((n = p.StandardOutput.Read(buf, 0, buf.Length)) > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        char c = buf[i];
                        if (c == '\b' || c == '\r' || c == '\n')
                        {
                            int percent = ParsePercent(segment.ToString());
                            if (percent > last && percent <= 100)
                            {
                                last = percent;
                                progress((byte)percent);
                            }
                            segment.Length = 0;
                        }
                        else
                        {
                            segment.Append(c);
                        }
                    }
                }
                p.WaitForExit();
                string error = errors.Result.Trim();
                if (p.ExitCode != 0)
                    throw new IOException("7z exited with code " + p.ExitCode + (error.Length > 0 ? ": " + error : ""));
            }
            if (last < 100)
                progress(100);
        }

        private static int ParsePercent(string segment)
        {
            string s = segment.TrimStart();
            int i = 0;
            while (i < s.Length && i < 3 && char.IsDigit(s[i]))
                i++;
            if (i == 0 || i >= s.Length || s[i] != '%')
                return -1;
            return int.Parse(s.Substring(0, i));
        }
    }
}
