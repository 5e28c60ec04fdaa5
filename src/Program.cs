using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Fennedor.Desktop.Installer
{
    /// <summary>
    /// After the wizard closes, a registered earlier installer is uninstalled silently.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

            // check if it is an update
            // uninstall this program (may have been installed with earlier versions)
            TryUninstall();
        }

        private static void TryUninstall()
        {
            var uninstallCmd = WindowsRegistry.GetFennedorDesktopInstallerUninstallString();
            if (uninstallCmd == null) { return; }

            // Splits after a quoted path, else on the first space, so an uninstall string with an
            // unquoted path containing spaces would be split in the wrong place.
            char separator = uninstallCmd.StartsWith("\"") ? '"' : ' ';
            string cmd = uninstallCmd.TrimStart('"').Split(separator).FirstOrDefault();
            string args = string.Join(separator.ToString(), uninstallCmd.TrimStart('"').Split(separator).Skip(1).ToArray()).Trim();

            // run in silent mode
            args += " /qn";

            // Fire-and-forget: Main returns without waiting for the uninstaller to exit.
            Process.Start(cmd, args);
        }
    }
}
