/*
 * Serialises the order held by the base export into an Orders XML message written to a stream. The
 * public SkrivBestilling creates a fresh XmlDocument with a declaration and an Orders root, then
 * adds MessageInfo, then one Order whose OrderHead is written before its lines. Lines come from a
 * depth-first walk of the order's specification tree, one OrderLine per Kalkyleort post. The
 * LinjeNummer field numbers those lines and then supplies OrderLineCount, so the head element is
 * kept and updated after the walk. Every writer shares the xmlDocument field, which is only set by
 * the public call.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml;
using ObmeRia;
using SelviVio;
using System.IO;

namespace BestillingEksport
{
    public class VvsXmlFormat : EksportFormat
    {
        // Standard godkjent av Norsk VVS Forening i 2008
        // http://vvs.no/files/article/2442/XML_Info_%20versj.2.12.pdf

        private XmlDocument xmlDocument;
        /// <summary>
        /// Reset to 0 before the walk and incremented before each OrderLine, so lines are numbered
        /// from 1 and it ends equal to the count; e.g. three Kalkyleort posts give 1, 2, 3 and
        /// OrderLineCount 3.
        /// </summary>
        private int LinjeNummer;

        public VvsXmlFormat(BestillingModel bestillingModel)
            : base(bestillingModel)
        {
        }

        /// <summary>
        /// Built from zero-padded numeric parts rather than a culture date pattern, so month 3 and
        /// day 5 always come out as 03 and 05.
        /// </summary>
        private string FormaterDato(DateTime dato)
        {	// "utvidet ISO8601 dato YYYY-MM-DD"
            return string.Format("{0:0000}-{1:00}-{2:00}", dato.Year, dato.Month, dato.Day);
        }

        /// <summary>
        /// Seconds are written as a fixed 00 rather than read from the value, so 14:07:59 becomes
        /// T14:07:00; no time zone is added.
        /// </summary>
        private string FormaterDatoOgTid(DateTime dato)
        {	// "utvidet ISO8601 dato og tid YYYY-MM-DDThh:mm:ss"
            return string.Format("{0:0000}-{1:00}-{2:00}T{3:00}:{4:00}:00", dato.Year, dato.Month, dato.Day,
            dato.Hour,dato.Minute);
        }

        /// <summary>
        /// Formats with two decimals in the current culture and then turns a decimal comma into a
        /// point, so 12.5 gives 12.50 whatever the separator. Quantities use this too.
        /// </summary>
        private string FormaterBeløp(decimal beløp)
        {
            return beløp.ToString("0.00").Replace(',', '.');
        }

        /// <summary>
        /// Same comma-to-point step with one decimal: 10 becomes 10.0 and 7.5 stays 7.5.
        /// </summary>
        private string FormaterProsent(decimal prosent)
        {
            return prosent.ToString("0.0").Replace(',', '.');
        }
        /// <summary>
        /// Joins the cached organisation number with the local time to the minute, e.g. 09:05 ends
        /// the id in 0905. Without a cached SystemInfo the id is just the twelve timestamp digits,
        /// and two calls in the same minute give the same id.
        /// </summary>
        private string CreateMessageId()
        {
            DateTime dt = DateTime.Now;
            string orgNr = "";
            SystemInfo si = model.GetCachedObject<SystemInfo>(SystemInfoId.Create());
	        if (si != null)
	        {
		        orgNr = si.organisasjonsnr;
	        }

            string meldingsNr = String.Format("{0}{1:0000}{2:00}{3:00}{4:00}{5:00}", orgNr, dt.Year, dt.Month, dt.Day,
                dt.Hour, dt.Minute);
            return meldingsNr;
        }

        /// <summary>
        /// Appended before the Order, so it comes first in the output. MessageItemCount is fixed at
        /// 1 to match the single Order; MessageDate reads the clock apart from CreateMessageId, so
        /// the two can fall in different minutes.
        /// </summary>
        private void SkrivMessageInfo(XmlElement ordersNode)
        {
            XmlElement messageInfo = xmlDocument.CreateElement("MessageInfo");
            ordersNode.AppendChild(messageInfo);
            // attributter i MessageInfo
            messageInfo.SetAttribute("MessageVersion","1.1");
            string messageId = CreateMessageId();
            messageInfo.SetAttribute("MessageId", messageId);
            string messageDate = FormaterDatoOgTid(DateTime.Now);
            messageInfo.SetAttribute("MessageDate", messageDate);
            messageInfo.SetAttribute("MessageStatus", "P");
            messageInfo.SetAttribute("MessageType", "ORDERS");
            messageInfo.SetAttribute("MessageItemCount", "1");
        }

        /// <summary>
        /// Most attributes are added only when a value exists; the element is returned so
        /// OrderLineCount can be added once the lines are written.
        /// </summary>
        private XmlElement SkrivOrderHead(XmlElement orderNode)
        {
            XmlElement orderHeadNode = xmlDocument.CreateElement("OrderHead");
            orderNode.AppendChild(orderHeadNode);
	        if (!String.IsNullOrEmpty(bestilling.Leverandør.VårtKundenummer))
		        orderHeadNode.SetAttribute("CustomerNumber", bestilling.Leverandør.VårtKundenummer);
            orderHeadNode.SetAttribute("OrderDate", this.FormaterDato(bestilling.BestillingsDato));
            // A date earlier than today becomes tomorrow, then a Saturday or Sunday moves to
            // Monday; e.g. a past date read on a Friday gives Saturday, which becomes Monday.
            DateTime leveringsDato = DateTime.Today.AddDays(1);
            if (bestilling.LeveringsDato >= DateTime.Today)
                leveringsDato = bestilling.LeveringsDato;
            // Det skal hverken bestilles eller leveres i helgen
            if (leveringsDato.DayOfWeek == DayOfWeek.Saturday)
                leveringsDato = leveringsDato.AddDays(2);
            else if (leveringsDato.DayOfWeek == DayOfWeek.Sunday)
                leveringsDato = leveringsDato.AddDays(1);
            orderHeadNode.SetAttribute("WantedDeliveryDate", this.FormaterDato(leveringsDato));
			// Saksbehandlervisning
	        if (bestilling.Saksbehandler != null)
	        {
				// Skulle gjerne brukt brukernavn, men det er vist ikke mulig med det første
		        orderHeadNode.SetAttribute("CustomerOrderReference", bestilling.Saksbehandler.Navn);
	        }
	        else if (!String.IsNullOrEmpty(bestilling.VårRef))
	        {
		        // VårRef is used only when no Saksbehandler is set; with neither,
		        // CustomerOrderReference is left out.
		        orderHeadNode.SetAttribute("CustomerOrderReference", bestilling.VårRef);
	        }
            // E.g. bestillingsnummer 42 with ordrenummer 7 gives B42/O7; ordrenummer 0 gives B42
            // and no ProjectNumber.
            string vårOrdrenr = bestilling.OrdreNummer != 0
                ? String.Format("B{0}/O{1}", bestilling.BestilllingsNummer, bestilling.OrdreNummer)
                : String.Format("B{0}", bestilling.BestilllingsNummer);
	        orderHeadNode.SetAttribute("CustomerOrderNumber", vårOrdrenr);
	        // for prosjektnummer benytter vi oppdragsnummeret hvis det finnes
	        if (bestilling.OrdreNummer != 0)
		        orderHeadNode.SetAttribute("ProjectNumber", bestilling.OrdreNummer.ToString());
            // The lines shift by one: Adresse1 becomes the recipient, Adresse2 and Adresse3 the
            // two address lines; empty parts are left out.
            if (bestilling.VareAdresse != null)
            {
                if (!String.IsNullOrEmpty(bestilling.VareAdresse.Adresse1))
                    orderHeadNode.SetAttribute("DeliveryRecipient", bestilling.VareAdresse.Adresse1);
                if (!String.IsNullOrEmpty(bestilling.VareAdresse.Adresse2))
                    orderHeadNode.SetAttribute("DeliveryAddress1",  bestilling.VareAdresse.Adresse2);
                if (!String.IsNullOrEmpty(bestilling.VareAdresse.Adresse3))
                    orderHeadNode.SetAttribute("DeliveryAddress2", bestilling.VareAdresse.Adresse3);
                if (!String.IsNullOrEmpty(bestilling.VareAdresse.PostNummer))
                    orderHeadNode.SetAttribute("DeliveryPostalCode", bestilling.VareAdresse.PostNummer);
                if (!String.IsNullOrEmpty(bestilling.VareAdresse.PostSted))
                    orderHeadNode.SetAttribute("DeliveryPostalName", bestilling.VareAdresse.PostSted);
            }
	        // Looked up again rather than reused from CreateMessageId; without a cached SystemInfo
	        // the attribute is omitted.
	        var systemInfo = model.GetCachedObject<SystemInfo>(SystemInfoId.Create());
	        if (systemInfo != null)
	        {
		        orderHeadNode.SetAttribute("CustomerOrganisationNumber", systemInfo.organisasjonsnr);
	        }
			// Stikkord (garanti/utstyrsbestilling/tilbud...)
			orderHeadNode.SetAttribute("GoodsLabel", bestilling.Stikkord);
            return orderHeadNode;
        }

        private void SkrivOrderLineCount(XmlElement ordreHeadNode, int lineCount)
        {
            ordreHeadNode.SetAttribute("OrderLineCount", lineCount.ToString());
        }

        /// <summary>
        /// Precondition: Info must be a SpesVare and Kalk a BestSpesKalkData, or the casts throw
        /// InvalidCastException.
        /// </summary>
        private void SkrivSpesPost(XmlElement orderNode, SpesPost spesPost)
        {
            SpesVare spesVare = (SpesVare) spesPost.Info;
            BestSpesKalkData kalk = (BestSpesKalkData) spesPost.Kalk;
            XmlElement orderLine = xmlDocument.CreateElement("OrderLine");
            orderNode.AppendChild(orderLine);
            LinjeNummer++;
            orderLine.SetAttribute("OrderLineNumber", LinjeNummer.ToString());
            orderLine.SetAttribute("ArticleNumber", spesVare.VareNummer);
            orderLine.SetAttribute("Description", spesVare.Beskrivelse);
            orderLine.SetAttribute("UnitPrice", this.FormaterBeløp(spesPost.Kalk.SelvkostPris));
            orderLine.SetAttribute("Discount", this.FormaterProsent(spesPost.Kalk.RabattSelvkost));
            orderLine.SetAttribute("Quantity", this.FormaterBeløp(spesPost.Kalk.Mengde));
            orderLine.SetAttribute("MeasurementUnit", spesVare.Enhet);
            // Needs a nonzero order number: 7 with jobb 2 gives 7:2, 7 without jobb gives 7, and
            // order 0 omits the reference even when a jobb is set.
            if (kalk.OrdreNummer != 0)
            {
                string orderLineRef = null;
                if (!String.IsNullOrEmpty(kalk.JobbNummer))
                {
					orderLineRef = string.Format("{0}:{1}", kalk.OrdreNummer, kalk.JobbNummer);
                }
                else
                {
					// hvis ordrenummeret er kjent og ikke jobbnummeret setter vi ordrenunmmeret
                    orderLineRef = kalk.OrdreNummer.ToString();
                }
                orderLine.SetAttribute("CustomerOrderLineReference", orderLineRef);
            }
        }

        /// <summary>
        /// Pre-order walk: a Kalkyleort post is written before its children, and every child is
        /// descended into whatever its type, so Kalkyleort posts under other posts are still found.
        /// The owner passed in is never written.
        /// </summary>
        private void SkrivUnderPoster(XmlElement orderNode, SpesPost eierPost)
        {
            foreach (SpesPost spesifikasjon in eierPost.UnderPoster)
            {
                if (spesifikasjon.PostType == SpesPostType.Kalkyleort)
                {
                    this.SkrivSpesPost(orderNode, spesifikasjon);
                }
                this.SkrivUnderPoster(orderNode, spesifikasjon);
            }
        }

        /// <summary>
        /// LinjeNummer is reset after the head and before the walk because the field outlives each
        /// call; otherwise a second export on the same instance would continue the numbering.
        /// </summary>
        private void SkrivBestilling(XmlElement ordersNode)
        {
            XmlElement orderNode = xmlDocument.CreateElement("Order");
            ordersNode.AppendChild(orderNode);
            XmlElement orderHeadNode = this.SkrivOrderHead(orderNode);
            LinjeNummer = 0;
            this.SkrivUnderPoster(orderNode,this.bestilling.Spesifikasjon.StartPost);
            this.SkrivOrderLineCount(orderHeadNode, LinjeNummer);
        }

        /// <summary>
        /// Each call starts a new XmlDocument, so earlier exports leave nothing behind.
        /// XmlDocument.Save writes the stream in the ISO-8859-1 encoding named by the declaration.
        /// </summary>
        public override void SkrivBestilling(Stream stream)
        {
            xmlDocument = new XmlDocument();
            XmlNode versjonsNode = xmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            xmlDocument.AppendChild(versjonsNode);
            XmlElement rootNode = xmlDocument.CreateElement("Orders");
            xmlDocument.AppendChild(rootNode);
            this.SkrivMessageInfo(rootNode);
            this.SkrivBestilling(rootNode);
            xmlDocument.Save(stream);
        }
    }
}
