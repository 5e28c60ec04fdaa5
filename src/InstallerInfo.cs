/*
 * Carries the setup file name read from installer metadata JSON.
 */
namespace Fennedor.Desktop.Installer
{
    public class InstallerInfo
    {
        public string SetupFileName { get; set; }
    }
}
