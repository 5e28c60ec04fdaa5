/*
 * Checks that I18n switches between German and English texts, by name or by CultureInfo, and
 * returns an unknown id unchanged.
 */
using System.Globalization;
using Fennedor.Desktop.Installer;
using Xunit;

public class I18nTests
{
    [Fact]
    public void TextsReadInEnglishAndGermanAndAnUnknownIdShowsItself()
    {
        I18n.SetLanguage("de");
        Assert.Equal("Abbrechen", I18n.GetText("Cancel"));
        I18n.SetLanguage("en");
        Assert.Equal("Cancel", I18n.GetText("Cancel"));
        Assert.Equal("NoSuchText", I18n.GetText("NoSuchText"));
    }

    [Fact]
    public void SetLanguageTakesAnEqualCulture()
    {
        I18n.SetLanguage(new CultureInfo("de"));
        Assert.Equal("Abbrechen", I18n.GetText("Cancel"));
        // Sets English back, so later tests that read English texts do not find German.
        I18n.SetLanguage("en");
    }
}
