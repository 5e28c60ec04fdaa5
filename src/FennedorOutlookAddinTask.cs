/*
 * Lists the tasks the Outlook add-in page can run, None included.
 */
namespace Fennedor.Desktop.Installer;

public enum FennedorOutlookAddinTask
{
    None,
    Install,
    Update,
    Uninstall
}
