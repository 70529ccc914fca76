/*
 * Stores and applies the UI language setting. LoadLanguage sets the default UI culture for new
 * threads from AppSettingUtils.Language; when that setting is empty, it uses the installed OS UI
 * language and saves it. ChangeLanguage saves a new choice, then restarts the process so resources
 * load under it.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;

namespace GarbeRa.UI.Utils
{
    internal class LanguageUtils
    {
        public static void ChangeLanguage(string lang)
        {
            // Picking the language already in use returns before the message and the restart.
            if(AppSettingUtils.Language == lang)
            {
                return;
            }
            AppSettingUtils.Language = lang;
            MessageUtil.ShowSuccessMessage(Languages.Common_ChangeLanguage);
            Application.Restart();
            // Application.Restart starts a new instance, and Environment.Exit ends this one at
            // once, so nothing after the call runs.
            Environment.Exit(0);
        }

        public static void LoadLanguage()
        {
            var language = AppSettingUtils.Language;
            if (language != null && language != string.Empty)
            {
                CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(language);
            }
            else
            {
                // The setting is null or empty in this branch, so GetDefaultLanguage falls through
                // to the OS two-letter language code.
                var defaultLanguage = GetDefaultLanguage();
                CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(defaultLanguage);
                AppSettingUtils.Language = (defaultLanguage);
            }

        }

        public static string GetDefaultLanguage()
        {
            if (!string.IsNullOrEmpty(AppSettingUtils.Language))
            {
                return AppSettingUtils.Language;
            }
            else
            {
                return System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
            }
        }

    }



}
