/*
 * Sets the lang query parameter of a URL to the given language.
 */
using System;
using System.Text.RegularExpressions;

namespace UpdaterWrapperDotNet.Utilities
{
    public static class UpdaterUrlConverter
    {
        public static string ConvertToUrlWithCurrentLanguage(string url, string currentLanguage)
        {
            // A value ending in & is tried first, then one ending at the string's end; otherwise
            // "&lang=" is appended. For example, "a?lang=en&x=1" with "de" gives "a?lang=de&x=1".
            string langMatcher = "lang=.*?\\&";
            if (Regex.Match(url, langMatcher).Success)
                return Regex.Replace(url, langMatcher, "lang=" + currentLanguage + "&");
            langMatcher = "lang=.*?$";
            if (Regex.Match(url, langMatcher).Success)
                return Regex.Replace(url, langMatcher, "lang=" + currentLanguage);
            return url + "&lang=" + currentLanguage;
        }
    }
}
