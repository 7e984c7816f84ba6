/*
 * Removes a Bluetooth USB driver package in one pass. It runs the package's own dpinst.exe
 * elevated and hidden to uninstall the filter driver, and waits for it to finish. It then deletes
 * the install folder and, if the vendor folder is left empty, that folder too. Last, it deletes
 * the driver .sys file and the firmware file under the Windows folder.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace UninstallDriver
{
    class Program
    {
        static void Main(string[] args)
        {
            string InstallPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\TRENDnet\ObdaLor Bluetooth 5.0 USB Driver";
            string dpinstpath = InstallPath + @"\dpinst.exe";
            // The INF path is quoted because the install path contains spaces.
            string arg = "/Q /D /U \"" + InstallPath + "\\Rtkfilter.inf\"";
            string sysPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + @"\System32\drivers\RtkBtfilter.sys";
            string firmwarePath = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + @"\rtl8761b_mp_chip_bt40_fw_asic_rom_patch_new";

            //Start Uninstall
            Process p = new Process();

            ProcessStartInfo info = new ProcessStartInfo();
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.Verb = "runas";
            // The runas verb, which asks for elevation, only takes effect through the shell, so
            // UseShellExecute must be true.
            info.UseShellExecute = true;
            info.FileName = dpinstpath;
            info.Arguments = arg;
            p.StartInfo = info;
            p.Start();
            // Waiting keeps the files below in place until dpinst has finished with them.
            p.WaitForExit();
            //End Uninstall

            //File Delete
            foreach (string fileSystemEntry in Directory.GetFileSystemEntries(InstallPath, "*", SearchOption.AllDirectories))
            {
                // The entries also include subfolders, which this check skips.
                if (File.Exists(fileSystemEntry))
                {
                    FileInfo fileInfo = new FileInfo(fileSystemEntry);
                    // File.Delete fails on read-only files, so the flag is cleared first.
                    if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    {
                        fileInfo.Attributes = FileAttributes.Normal;
                    }
                    File.Delete(fileSystemEntry);
                }
            }

            DirectoryInfo dInfo = new DirectoryInfo(InstallPath);
            // Directory.Delete is recursive, for the emptied subfolders that remain, since the
            // loop removes only files.
            dInfo.Attributes = default(System.IO.FileAttributes);
            Directory.Delete(InstallPath, true);

            // The parent folder is removed only when it holds nothing at all, since other products
            // sit in subfolders of it.
            if (Directory.GetFileSystemEntries(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\TRENDnet").Length == 0)
            {
                Directory.Delete(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\TRENDnet");
            }

            // File.Delete does not throw when the file is already missing.
            File.Delete(sysPath);
            File.Delete(firmwarePath);
            //End Files Delete

            Console.WriteLine("Driver Uninstall Finished");
        }
    }
}
