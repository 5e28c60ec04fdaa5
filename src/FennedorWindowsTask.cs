/*
 * Lists the tasks the FENNEDOR for Windows page can run, None included.
 */
namespace Fennedor.Desktop.Installer;

public enum FennedorWindowsTask
{
    None,
    Uninstall
}
