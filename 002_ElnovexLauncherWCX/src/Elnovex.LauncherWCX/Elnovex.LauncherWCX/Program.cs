/*
 * Searches the current user's Workspaces feed subkeys for one whose Publisher equals a fixed
 * string, then opens that workspace's .rdp file. If none matches, it opens a .wcx workspace file
 * under Program Files and waits for it. Any failure to start prints the path and waits for a key.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;

namespace LaunchElnovexWCX
{
    class Program
    {
        static void Main(string[] args)
        {
            string pathfolder = String.Empty;
            RegistryKey registry = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Workspaces\Feeds\");

            if (registry != null)
            {
                string[] subkeyNames = registry.GetSubKeyNames();

                // The loop breaks on the first matching subkey, so if several feeds match, the
                // first in enumeration order is used.
                for (int i = 0; i < subkeyNames.Length; i++)
                {
                    string currentsubkey = subkeyNames[i];
                    RegistryKey workspace = registry.OpenSubKey(currentsubkey);

                    if (workspace.GetValue("Publisher").ToString() == "Elnovex Galaxy")
                    {
                        pathfolder = workspace.GetValue("WorkspaceFolder").ToString();
                        break;
                    }
                }
            }

            // The path stays empty unless a matching feed supplied a WorkspaceFolder value.
            if (String.IsNullOrEmpty(pathfolder))
            {
                string programfiles = String.Empty;

                try
                {
                    // An 8-byte pointer means a 64-bit process, and PROCESSOR_ARCHITEW6432 is set
                    // for a 32-bit process on 64-bit Windows; both choose the x86 folder.
                    if ((8 == IntPtr.Size) || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
                        programfiles = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                    else
                        programfiles = Environment.GetEnvironmentVariable("ProgramFiles");

                    Process executeElnovex = Process.Start("\"" + programfiles + "\\ElnovexIt\\InstallationElnovex\\Elnovex.wcx\"");
                    // The launcher stays running until the started process exits.
                    executeElnovex.WaitForExit();
                }
                catch (Exception)
                {
                    Console.WriteLine("File not found: \"" + programfiles + "\\ElnovexIt\\InstallationElnovex\\Elnovex.wcx\"");
                    // The console stays open until a key is pressed, so the message can be read.
                    Console.ReadKey();
                }
            }
            else
            {
                try
                {
                    // Unlike the .wcx branch, this call does not wait for the started process.
                    Process.Start("\"" + pathfolder + "\\Resource\\Elnovex (Elnovex Galaxy).rdp\"");
                }
                catch (Exception)
                {
                    Console.WriteLine("Could not start process: \"" + pathfolder + "\\Resource\\Elnovex (Elnovex Galaxy).rdp\"");
                    Console.ReadKey();
                }
            }
        }
    }
}
