/*
 * Looks up localized texts in the Languages resources through one lazily created instance. Texts
 * are formatted with optional parameters, and a fixed resource text is used when a key or message
 * is missing.
 */
using System.Collections.Generic;
using GarbeRa.Services;
using GarbeRa.UI.Properties;

namespace Services
{
    public class LanguageService : ILanguageService
    {
        private static LanguageService _instance;

        private LanguageService()
        {
        }

        public static LanguageService Instance => _instance ?? (_instance = new LanguageService());

        public string GetMessage(string key, List<string> p)
        {
            // An unknown key gives the fallback text instead of null.
            if (Languages.ResourceManager.GetString(key) == null)
            {
                {
                    return Languages._001005_999;
                }
            }

            if (p != null &&
                p.Count >
                0)
            {
                // The parameters fill the placeholders in order, so "Step {0} of {1}" with ["2",
                // "5"] gives "Step 2 of 5".
                return string.Format(Languages.ResourceManager.GetString(key), p.ToArray());
            }

            return string.Format(Languages.ResourceManager.GetString(key));
        }

        public string GetMessage(string message)
        {
            if (message == null)
            {
                return Languages._001005_999;
            }

            return message;
        }

        public string GetMessageMutiLanguage(string key)
        {
            // Unlike GetMessage, this returns the raw resource text, or null for an unknown key.
            return Languages.ResourceManager.GetString(key);
        }
    }
}
