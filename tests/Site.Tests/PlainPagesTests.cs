/*
 * Checks through the shared running site that each plain page, including the not-found answer,
 * carries the Footer, and that the Footer's Terms link leads to Terms.aspx.
 */
using Xunit;

namespace Site.Tests
{
    /// <summary>
    /// Joining the "site" collection gives this class the one SiteFixture server the other test
    /// classes share.
    /// </summary>
    [Collection("site")]
    public class PlainPagesTests
    {
        readonly SiteFixture m_site;

        public PlainPagesTests(SiteFixture site)
        {
            m_site = site;
        }

        // Each plain page renders with its Footer, and an unknown address answers PageNotFound.
        [Theory]
        [InlineData("Terms.aspx", "Terms of use")]
        [InlineData("Error.aspx", "There has been an error processing your request")]
        [InlineData("PageNotFound.aspx", "cannot be found")]
        [InlineData("WebsiteDown.aspx", "down for maintenance")]
        [InlineData("no-such-page.aspx", "cannot be found")]
        [InlineData("no-such-folder/", "cannot be found")]
        public void PlainPageRendersWithFooter(string path, string text)
        {
            Browser b = new Browser(m_site).Get(path);
            Assert.Contains(text, b.Html);
            // The Footer's link appears under its naming-container name, so its presence shows the
            // Footer rendered.
            Assert.Contains("Footer$lnkTerms", b.Html);
        }

        [Fact]
        public void FooterTermsLinkOpensTerms()
        {
            // Posting back from Error.aspx tests the link on a page other than Terms itself.
            Browser b = new Browser(m_site).Get("Error.aspx").PostBack("Footer$lnkTerms", "");
            Assert.Equal("Terms.aspx", b.Page);
        }
    }
}
