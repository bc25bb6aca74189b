using System.Globalization;
using System.Resources;

namespace Providers.Localization
{
    /// <summary>
    /// Texts shown to the user, read from LocalizationProvider.resx for the current UI culture.
    /// </summary>
    public static class LocalizationProvider
    {
        private static readonly ResourceManager Resources = new ResourceManager(typeof(LocalizationProvider));

        public static string Get(string key)
        {
            return Resources.GetString(key, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Two-letter code of the current UI culture, such as "en".
        /// </summary>
        public static string GetCurrentLanguage()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
