/*
 * Looks up FENNEDOR products in the machine's 32-bit uninstall entries. Each public method passes
 * one product's fixed key to GetVersion or GetUninstallString. These methods first find the actual
 * subkey through GetUninstallGuid, then read one value from it, returning null when either is
 * missing.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace Fennedor.Desktop.Installer;

public static class WindowsRegistry
{
    /// <summary>
    /// WOW6432Node holds the uninstall entries that 32-bit installers write on 64-bit Windows.
    /// </summary>
    private const string uninstallKey = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
    private const string FennedorWindowsGuid = @"{6FE30B47-2577-43AD-9095-1861CABA82F2}";
    private const string FennedorOutlookAddinGuid = @"{7B2D0E90-BB9E-4818-A4B4-5E06467AE43D}";
    private const string FennedorDesktopInstallerGuid = @"{505F6695-22F9-4CE2-AFC2-5D6FE6FAE70E}";

    // Windows    
    public static string? GetFennedorWindowsVersion()
    {
        return GetVersion(FennedorWindowsGuid);
    }

    public static string? GetFennedorWindowsUninstallString()
    {
        return GetUninstallString(FennedorWindowsGuid);
    }

    // Outlook Addin
    public static string? GetFennedorOutlookAddinVersion()
    {
        return GetVersion(FennedorOutlookAddinGuid);
    }

    public static string? GetFennedorOutlookAddinUninstallString()
    {
        return GetUninstallString(FennedorOutlookAddinGuid);
    }

    // Desktop Installer
    public static string? GetFennedorDesktopInstallerVersion()
    {
        return GetVersion(FennedorDesktopInstallerGuid);
    }

    public static string? GetFennedorDesktopInstallerUninstallString()
    {
        return GetUninstallString(FennedorDesktopInstallerGuid);
    }

    private static string? GetVersion(string guid)
    {
        string? uninstallGuid = GetUninstallGuid(guid);

        if (uninstallGuid == null)
        {
            return null;
        }

        // Registry.GetValue returns the given default null when the value name is absent, and null
        // when the key does not exist.
        return (string?)Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + uninstallKey + uninstallGuid, "DisplayVersion", null);
    }

    private static string? GetUninstallString(string guid)
    {
        string? uninstallGuid = GetUninstallGuid(guid);

        if (uninstallGuid == null)
        {
            return null;
        }

        return (string?)Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + uninstallKey + uninstallGuid, "UninstallString", null);
    }

    private static string? GetUninstallGuid(string guid)
    {
        // Only the first 14 characters are compared, namely the opening brace, the first
        // eight-digit group, its dash and the next four digits. A subkey that differs after that
        // still matches.
        string findStr = guid.Substring(0, 14);

        using (RegistryKey? key = Registry.LocalMachine.OpenSubKey(uninstallKey))
        {
            // Returns null when the Uninstall key cannot be opened or no name begins with the
            // prefix, ignoring case. If several names match, the first one returned by
            // GetSubKeyNames wins.
            return key?.GetSubKeyNames().FirstOrDefault(name => name.StartsWith(findStr, StringComparison.OrdinalIgnoreCase));
        }
    }
}
