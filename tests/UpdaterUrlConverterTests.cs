/*
 * The language replaces an existing lang value wherever it sits in the query, and is appended as a
 * new parameter when none exists; other parameters stay as they were.
 */
using UpdaterWrapperDotNet.Utilities;
using Xunit;

namespace UpdaterWrapperDotNet.Tests
{
    public class UpdaterUrlConverterTests
    {
        [Theory]
        [InlineData("https://u.example/check?lang=en&product=7", "https://u.example/check?lang=de&product=7")]
        [InlineData("https://u.example/check?product=7&lang=en", "https://u.example/check?product=7&lang=de")]
        [InlineData("https://u.example/check?product=7", "https://u.example/check?product=7&lang=de")]
        public void PutsTheLanguageIntoTheUrl(string url, string expected)
        {
            Assert.Equal(expected, UpdaterUrlConverter.ConvertToUrlWithCurrentLanguage(url, "de"));
        }
    }
}
