namespace Fennedor.Desktop.Installer;

/// <summary>
/// The wizard's pages in the order PrepareNextStep walks them; None is the state before the first page.
/// </summary>
public enum InstallerSteps
{
    None,
    FennedorDesktop,
    FennedorAddin,
    FennedorWindows,
    Finished
}
