/*
 * Tests HTML conversion of plain text and the splitting of startup argument lines.
 */
using Melrefen.Common.StringTools;
using Xunit;

namespace Melrefen.Tests.CommonTests
{
    public class StringToolsTests
    {
        /// <summary>
        /// The &lt; sign is escaped, and both \r\n and \n become &lt;br&gt; followed by \r\n. Four
        /// spaces become space, &amp;nbsp;, space, &amp;nbsp;, so the whole run survives in HTML.
        /// </summary>
        [Theory]
        [InlineData("a < b\r\nc\nd", "a &lt; b<br>\r\nc<br>\r\nd")]
        [InlineData("x    y", "x &nbsp; &nbsp;y")]
        public void Tekst_blir_html(string tekst, string html)
        {
            Assert.Equal(html, HtmlHelper.TextToHtml(tekst));
        }

        /// <summary>
        /// Quotes group words and are removed, a double space inside quotes collapses to one, and a
        /// line of blanks gives no arguments.
        /// </summary>
        [Theory]
        [InlineData("a \"b c\" d", new[] { "a", "b c", "d" })]
        [InlineData("/bruker \"Ola  Nordmann\" \"x\"", new[] { "/bruker", "Ola Nordmann", "x" })]
        [InlineData("  ", new string[0])]
        public void Argumenter_deles_med_sitater(string linje, string[] argumenter)
        {
            Assert.Equal(argumenter, SplitStartupArguments.SplitArguments(linje));
        }
    }
}
