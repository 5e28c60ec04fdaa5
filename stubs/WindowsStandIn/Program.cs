// Stand-in for the Windows programs that the wizard starts, run here by Mono: the FENNEDOR Desktop
// and FENNEDOR Outlook Addin setups (served under their setup names by the stand-in release server),
// Windows Installer's MsiExec.exe (named by the registered uninstall strings) and the installed
// FENNEDOR Desktop.exe.
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

static class Program
{
    const string UninstallKey = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

    // Windows Installer's exit code for a product that is not registered (a caller here gets its low 8 bits, 69)
    const int UnknownProduct = 1605;

    static int Main(string[] args)
    {
        string self = typeof(Program).Assembly.Location;
        Console.WriteLine("{0} {1}", Path.GetFileName(self), string.Join(" ", args));

        // the FENNEDOR Desktop setup's silent per-user install
        if (args.Contains("/S"))
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", "fennedor-desktop");
            Directory.CreateDirectory(dir);
            File.Copy(self, Path.Combine(dir, "FENNEDOR Desktop.exe"), true);
            return 0;
        }

        // MsiExec.exe /X{GUID}: removes the product's key
        string uninstall = args.FirstOrDefault(arg => arg.StartsWith("/X", StringComparison.OrdinalIgnoreCase));
        if (uninstall != null)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(UninstallKey, true))
            {
                string product = key?.GetSubKeyNames().FirstOrDefault(name => string.Equals(name, uninstall.Substring(2), StringComparison.OrdinalIgnoreCase));
                if (product == null)
                {
                    return UnknownProduct;
                }
                key.DeleteSubKeyTree(product);
            }
        }

        return 0;
    }
}
