/*
 * Constructing a Localizer switches the static GetString lookup: German translates known keys and
 * returns unknown ones unchanged, while French and English return the English key.
 */
using Selrotra.Universal;
using Xunit;

namespace Selrotra.Tests
{
    public class LocalizerTests
    {
        [Fact]
        public void GermanHasATableOtherLanguagesStayEnglish()
        {
            new Localizer("de");
            Assert.Equal("Fehler", Localizer.GetString("Error"));
            Assert.Equal("no such text", Localizer.GetString("no such text"));
            new Localizer("fr");
            Assert.Equal("Error", Localizer.GetString("Error"));
            new Localizer("en");
            Assert.Equal("Error", Localizer.GetString("Error"));
        }
    }
}
