/*
 * Runs an existing uninstaller from the 32-bit Program Files folder with elevation and waits for
 * it to finish; does nothing if the uninstaller is absent.
 */
using System;
using System.IO;
using System.Diagnostics;


namespace UninstallTSPrint_Client
{
    class Program
    {
        static void Main(string[] args)
        {
            string folder = string.Empty;
            // The OS counts as 64-bit if the process is 64-bit or runs under WOW64, which sets
            // PROCESSOR_ARCHITEW6432.
            Boolean is32bit = IntPtr.Size != 8 && String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"));

            if (!is32bit)
                folder = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            else
                folder = Environment.GetEnvironmentVariable("ProgramFiles");

            if (File.Exists(folder + @"\TerminalWorks\TSPrint\unins000.exe"))
            {
                Process proc = new Process();

                proc.StartInfo.FileName = "\"" + folder + @"\TerminalWorks\TSPrint\unins000.exe" + "\"";

                proc.StartInfo.UseShellExecute = true;
                // The runas verb requests administrator elevation and works only with
                // UseShellExecute.
                proc.StartInfo.Verb = "runas";
                proc.Start();

                proc.WaitForExit();
            }
        }
    }
}
