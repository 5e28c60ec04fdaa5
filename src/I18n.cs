/*
 * Resolves localized UI strings from embedded resources for a single process-wide current culture.
 * That culture starts from the OS UI language, narrowed to English or German. SetLanguage changes
 * it together with the thread defaults. GetText and both Localize overloads look strings up in
 * that culture and fall back to the key itself when no entry exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Fennedor.Desktop.Installer
{
    public class I18n
    {
        private const string ResourceBaseName = "Fennedor.Desktop.Installer.Resources.Locale";

        public static List<CultureInfo> SupportedCultures = new List<CultureInfo>()
        {
            new CultureInfo("en"),
            new CultureInfo("de"),
        };

        /// <summary>
        /// Static initializers run in text order and GetDefaultCultureInfo reads SupportedCultures,
        /// so this field must stay below that list or the list would still be null here.
        /// </summary>
        public static CultureInfo CurrentCultureInfo = GetDefaultCultureInfo();

        /// <summary>
        /// Built on the first GetText call. GetString falls back through parent cultures to the
        /// neutral resources when a culture lacks a key.
        /// </summary>
        static readonly Lazy<ResourceManager> resmgr = new Lazy<ResourceManager>(() =>
            new ResourceManager(ResourceBaseName, typeof(I18n).GetTypeInfo().Assembly));

        /// <summary>
        /// Matches a two-letter code such as "de" against the supported list with a case-sensitive
        /// comparison. An unknown code passes the OS UI culture on instead.
        /// </summary>
        public static void SetLanguage(string language)
        {
            var cultureInfo = SupportedCultures.FirstOrDefault(ci => ci.TwoLetterISOLanguageName == language);
            if (cultureInfo == null)
            {
                cultureInfo = CultureInfo.InstalledUICulture;
            }

            SetLanguage(cultureInfo);
        }

        public static void SetLanguage(CultureInfo cultureInfo)
        {
            // Compares by value, so an equal CultureInfo such as a new "de" is supported too.
            if (SupportedCultures.Any(ci => ci.Equals(cultureInfo)))
            {
                CurrentCultureInfo = cultureInfo;
            }
            else
            {
                // defaults
                CurrentCultureInfo = CultureInfo.InstalledUICulture;
            }

            // Setting both the thread cultures and the default-thread cultures makes threads that
            // have not set their own culture use the same one. CurrentCulture also drives number
            // and date formatting in GetTextFormat.
            Thread.CurrentThread.CurrentUICulture = CurrentCultureInfo;
            Thread.CurrentThread.CurrentCulture = CurrentCultureInfo;

            CultureInfo.DefaultThreadCurrentCulture = CurrentCultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = CurrentCultureInfo;
        }

        /// <summary>
        /// Null gives an empty string, and a key with no resource gives the key itself, so callers
        /// never receive null. For example, GetText("Close") returns "Close" when no entry exists.
        /// </summary>
        public static string GetText(string resourceId)
        {
            if (resourceId == null)
            {
                return "";
            }

            var result = resmgr.Value.GetString(resourceId, CurrentCultureInfo);
            if (result == null)
            {
                result = resourceId;
            }

            return result;
        }

        /// <summary>
        /// The format string comes from GetText, so a missing key becomes the format itself.
        /// Placeholders are filled using the current thread culture.
        /// </summary>
        public static string GetTextFormat(string resourceId, params object[] args)
        {
            return string.Format(GetText(resourceId), args);
        }

        /// <summary>
        /// Matches on language only. An OS culture of de-AT maps to the neutral "de" entry, and a
        /// language outside the list, such as fr-FR, gives English.
        /// </summary>
        private static CultureInfo GetDefaultCultureInfo()
        {
            var osCulture = CultureInfo.InstalledUICulture;
            var supportedCultureInfo = SupportedCultures.FirstOrDefault(x => x.TwoLetterISOLanguageName == osCulture.TwoLetterISOLanguageName);
            if (supportedCultureInfo == null)
            {
                supportedCultureInfo = new CultureInfo("en");
            }

            return supportedCultureInfo;
        }

        /// <summary>
        /// Localizes a text
        /// </summary>
        public static string Localize(string text)
        {
            // Only texts starting with the case-sensitive prefix "I18N" are treated as resource
            // keys; any other text passes through unchanged.
            if (text.StartsWith("I18N"))
            {
                return GetText(text);
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// Localizes all controls
        /// </summary>
        public static void Localize(Control control)
        {
            // Depth-first: each control's own text is handled first, then every child's, through
            // all nesting levels.
            control.Text = Localize(control.Text);
            if (control.HasChildren)
            {
                foreach (Control c in control.Controls.OfType<Control>())
                {
                    Localize(c);
                }
            }
        }
    }
}
