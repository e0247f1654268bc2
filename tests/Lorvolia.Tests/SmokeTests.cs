using Xunit;

namespace Lorvolia.Tests
{
    public class LocaliseTests
    {
        [Fact]
        public void UsEnglishRenamesPostcodeAndMobile()
        {
            // Dialect is static, so the finally puts it back for the other tests even when the
            // assertion fails.
            Localise.Dialect = "US English";
            try { Assert.Equal("Zip / Cell", Localise.LocaliseString("Postcode / Mobile")); }
            finally { Localise.Dialect = ""; }
        }
    }
}
