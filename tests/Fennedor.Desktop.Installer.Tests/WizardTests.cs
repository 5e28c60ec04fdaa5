/*
 * Drives the wizard's private steps through reflection, with installed products registered in
 * Mono's temporary registry and setups served by a local ReleaseServer. Each test starts from an
 * empty uninstall key and English texts. It shows the wizard, walks pages with PrepareNextStep and
 * runs a page with ExecuteCurrentStep, which pumps window messages until the step's task ends.
 * Tests then check labels, button texts, files written and the registry.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Fennedor.Desktop.Installer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WizardTests
{
    const string WindowsGuid = "{6FE30B47-2577-43AD-9095-1861CABA82F2}";
    const string AddinGuid = "{7B2D0E90-BB9E-4818-A4B4-5E06467AE43D}";
    const string InstallerGuid = "{505F6695-22F9-4CE2-AFC2-5D6FE6FAE70E}";

    /// <summary>
    /// Runs before each test, so no product registered by an earlier test changes which pages
    /// appear.
    /// </summary>
    public WizardTests()
    {
        StandInWindows.Reset();
        I18n.SetLanguage("en");
    }

    [Fact]
    public void ProductVersionIsFoundInLowerCaseKeyNames()
    {
        // Register keeps only the GUID's first 14 characters in the key name and adds a random
        // tail, so the lookup must match on that prefix.
        StandInWindows.Register(WindowsGuid, "1.0");
        Assert.Equal("1.0", WindowsRegistry.GetFennedorWindowsVersion());
        Assert.Null(WindowsRegistry.GetFennedorOutlookAddinVersion());
    }

    [Fact]
    public void WizardOpensOnTheDesktopPageWithInstall()
    {
        // ShowWizard returns once _currentStep has left None, so the first page is already
        // prepared.
        using (var form = StandInWindows.ShowWizard())
        {
            Assert.True(StandInWindows.Field<UserControl>(form, "fennedorDesktopControl").Visible);
            Assert.Equal("Install", StandInWindows.Field<Button>(form, "btnNext").Text);
            Assert.Equal("Cancel", StandInWindows.Field<Button>(form, "btnClose").Text);
        }
    }

    [Theory]
    [InlineData(false, new[] { InstallerSteps.FennedorDesktop, InstallerSteps.Finished })]
    [InlineData(true, new[] { InstallerSteps.FennedorDesktop, InstallerSteps.FennedorAddin, InstallerSteps.FennedorWindows, InstallerSteps.Finished })]
    public void PagesFollowTheProductsRegisteredAtStart(bool registered, InstallerSteps[] pages)
    {
        if (registered)
        {
            StandInWindows.Register(AddinGuid, "2.4.0");
            StandInWindows.Register(WindowsGuid, "3.2.1");
        }
        using (var form = StandInWindows.ShowWizard())
        {
            var seen = new List<InstallerSteps> { StandInWindows.Field<InstallerSteps>(form, "_currentStep") };
            // Makes one PrepareNextStep call fewer than there are pages, because the first page is
            // already recorded. With nothing registered, the desktop page is followed directly by
            // Finished.
            for (int i = 1; i < pages.Length; i++)
            {
                StandInWindows.Call(form, "PrepareNextStep");
                seen.Add(StandInWindows.Field<InstallerSteps>(form, "_currentStep"));
            }
            Assert.Equal(pages, seen.ToArray());
        }
    }

    [Fact]
    public void InstallDownloadsTheDesktopSetupAndRunsItSilently()
    {
        // Serves the desktop product's installer.json and a setup that, run with /S, copies itself
        // to Programs/fennedor-desktop under LocalApplicationData.
        using (new ReleaseServer().WithSetup("fennedor-desktop", "fennedor-desktop-setup.exe"))
        using (var form = StandInWindows.ShowWizard())
        {
            Assert.Null(StandInWindows.ExecuteCurrentStep(form));
            // LocalApplicationData lies under Root/data because StandInWindows points
            // XDG_DATA_HOME there.
            Assert.True(File.Exists(Path.Combine(StandInWindows.Root, "data", "Programs", "fennedor-desktop", "FENNEDOR Desktop.exe")));
        }
    }

    [Fact]
    public void AFailedDownloadIsTheStepsError()
    {
        // installer.json names the setup but the file itself is not served, so its request gets a
        // 404.
        using (new ReleaseServer().WithSetup("fennedor-desktop", "fennedor-desktop-setup.exe", served: false))
        using (var form = StandInWindows.ShowWizard())
        {
            var error = StandInWindows.ExecuteCurrentStep(form);
            Assert.StartsWith("Error while downloading FENNEDOR Desktop setup.", error.Message);
            Assert.Contains("404", error.Message);
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AddinPageUpdatesOrUninstallsByItsCheckbox(bool quotedUninstaller)
    {
        // When quoted, the uninstall string names a quoted copy under a folder with a space, so
        // splitting that command line at the first space would break it.
        StandInWindows.Register(AddinGuid, "2.4.0", quoted: quotedUninstaller);
        using (new ReleaseServer().WithSetup("fennedor-outlook-addin", "fennedor-outlook-addin-setup.exe"))
        using (var form = StandInWindows.ShowWizard())
        {
            // Moves from the desktop page to the add-in page, which appears because an add-in is
            // registered.
            StandInWindows.Call(form, "PrepareNextStep");
            var addin = StandInWindows.Field<FennedorOutlookAddinControl>(form, "fennedorOutlookAddinControl");
            var next = StandInWindows.Field<Button>(form, "btnNext");
            Assert.Equal("Installed version 2.4.0", StandInWindows.Field<Label>(addin, "labelOutlookAddinVersion").Text);
            Assert.Equal(FennedorOutlookAddinTask.Update, addin.OutlookAddinTask);
            Assert.Equal("Update", next.Text);
            // The update leaves the registration in place. The served setup is given no /X
            // argument, so it deletes no key.
            Assert.Null(StandInWindows.ExecuteCurrentStep(form));
            Assert.NotNull(WindowsRegistry.GetFennedorOutlookAddinVersion());

            // Checking the option turns the task and the Next button to Uninstall, which runs the
            // registered uninstall string with /X and the key name, deleting that key.
            StandInWindows.Field<CheckBox>(addin, "checkBoxOption").Checked = true;
            Assert.Equal(FennedorOutlookAddinTask.Uninstall, addin.OutlookAddinTask);
            Assert.Equal("Uninstall", next.Text);
            Assert.Null(StandInWindows.ExecuteCurrentStep(form));
            Assert.Null(WindowsRegistry.GetFennedorOutlookAddinVersion());
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WindowsPageUninstallsFennedorForWindows(bool quotedUninstaller)
    {
        // Only the Windows product is registered, so one PrepareNextStep reaches its page.
        StandInWindows.Register(WindowsGuid, "3.2.1", quoted: quotedUninstaller);
        using (var form = StandInWindows.ShowWizard())
        {
            StandInWindows.Call(form, "PrepareNextStep");
            Assert.Equal("Installed version 3.2.1", StandInWindows.Field<Label>(StandInWindows.Field<FennedorWindowsControl>(form, "fennedorWindowsControl"), "labelWindowsVersion").Text);
            Assert.Equal("Uninstall", StandInWindows.Field<Button>(form, "btnNext").Text);
            Assert.Null(StandInWindows.ExecuteCurrentStep(form));
            Assert.Null(WindowsRegistry.GetFennedorWindowsVersion());
        }
    }

    [Fact]
    public void AnUninstallersExitCodeIsTheStepsError()
    {
        // The uninstall string names a GUID that differs from the registered key's own name, so no
        // key matches and the program exits with 1605.
        StandInWindows.Register(WindowsGuid, "3.2.1", uninstallGuid: "{00000000-0000-0000-0000-000000000000}");
        using (var form = StandInWindows.ShowWizard())
        {
            StandInWindows.Call(form, "PrepareNextStep");
            // Windows Installer's 1605 (unknown product), of which an exit status here keeps the low 8 bits
            Assert.Equal($"Error [{1605 % 256}] while uninstalling FENNEDOR for Windows", StandInWindows.ExecuteCurrentStep(form)?.Message);
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnEarlierInstallerIsUninstalledAfterTheWizard(bool quotedUninstaller)
    {
        StandInWindows.Register(InstallerGuid, "1.0.0", quoted: quotedUninstaller);
        // Program.TryUninstall is static, so it is called through reflection with a null target on
        // the installer's Program type.
        StandInWindows.Call(null, "TryUninstall", typeof(MainForm).Assembly.GetType("Fennedor.Desktop.Installer.Program"));
        // The removal can finish after TryUninstall returns, so this waits for the registration to
        // disappear and throws TimeoutException after 30 seconds.
        StandInWindows.Pump(() => WindowsRegistry.GetFennedorDesktopInstallerVersion() == null);
    }
}
