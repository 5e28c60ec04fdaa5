using System.Windows.Forms;
using Fennedor.Desktop.Installer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WizardTests
{
    public WizardTests()
    {
        StandInWindows.Reset();
        I18n.SetLanguage("en");
    }

    [Fact]
    public void ProductVersionIsFoundInLowerCaseKeyNames()
    {
        StandInWindows.Register("{6FE30B47-2577-43AD-9095-1861CABA82F2}", "1.0");
        Assert.Equal("1.0", WindowsRegistry.GetFennedorWindowsVersion());
        Assert.Null(WindowsRegistry.GetFennedorOutlookAddinVersion());
    }

    [Fact]
    public void WizardOpensOnTheDesktopPageWithInstall()
    {
        using (var form = StandInWindows.ShowWizard())
        {
            Assert.True(StandInWindows.Field<UserControl>(form, "fennedorDesktopControl").Visible);
            Assert.Equal("Install", StandInWindows.Field<Button>(form, "btnNext").Text);
            Assert.Equal("Cancel", StandInWindows.Field<Button>(form, "btnClose").Text);
        }
    }
}
