using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Melrefen.Common.Formats.OutlookMsg;
using Melrefen.Tests.ObmeRiaTests;
using Xunit;

namespace Melrefen.Tests.CommonTests
{
    public class MsgViewerTests
    {
        /// <summary>
        /// Melding.msg is an Outlook message written with OpenMcdf: HTML and text body, sender
        /// Ola Nordmann, recipient Kari Nordmann, sent 5 March 2024 09:30 UTC, attachment tilbud.txt.
        /// </summary>
        [Fact]
        public void Msg_fil_leses_med_innhold_avsender_mottaker_tid_og_vedlegg()
        {
            var viewer = new MsgViewer();

            viewer.Load(Tjener.Rot("tests/Melrefen.Tests/Common/Melding.msg"));

            Assert.Equal("Tilbud på varmepumpe", viewer.GetSubject());
            Assert.Contains("<p>Hei, her er tilbudet.</p>", viewer.GetBody());
            Assert.Equal("ola@eksempel.no", viewer.GetSender().Address);
            Assert.Equal("Ola Nordmann", viewer.GetSendersName());
            var mottaker = viewer.GetRecipients().Single();
            Assert.Equal("kari@eksempel.no", mottaker.Address);
            Assert.Equal("Kari Nordmann", mottaker.DisplayName);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 30, 0, DateTimeKind.Utc).ToLocalTime(), viewer.GetTime());
            var vedlegg = viewer.GetAttachments().Single();
            Assert.Equal("tilbud.txt (11 B)", vedlegg.Item1);
            Assert.Equal("Tilbud 4711", File.ReadAllText(vedlegg.Item2));
        }

        /// <summary>
        /// MeldingRtf.msg is Melding.msg with an RTF body in place of the HTML and text bodies, and two
        /// attachments at the same rendering position: the inline image bilde.png and the file pris.txt.
        /// </summary>
        [Fact]
        public void Rtf_melding_med_innebygd_bilde_og_vedlegg_paa_samme_plass()
        {
            var viewer = new MsgViewer();

            viewer.Load(Tjener.Rot("tests/Melrefen.Tests/Common/MeldingRtf.msg"));

            string bilde = Regex.Match(viewer.GetBody(), "bildet <img alt=\"\" src=\"([^\"]*)\">").Groups[1].Value;
            Assert.Equal("Tilbud 4711", File.ReadAllText(bilde));
            Assert.Contains("<td>pris.txt</td>", viewer.GetBody());
            Assert.Equal("pris.txt (11 B)", viewer.GetAttachments().Single().Item1);
        }
    }
}
