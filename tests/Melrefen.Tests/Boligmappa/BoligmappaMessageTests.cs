/*
 * Checks that request objects from BoligmappaApi serialize to SOAP 1.1 envelopes of the expected
 * shape. Envelope builds a whole message from a request and parses it into XML, and Operasjon
 * narrows that to the operation element in the body. The two tests compare element names, their
 * order and their text values.
 */
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using System.Xml.Linq;
using Melrefen.ExternalServices.BoligmappaApi;
using Xunit;

namespace Melrefen.Tests.Boligmappa
{
    public class BoligmappaMessageTests
    {
        /// <summary>
        /// Operation elements, their members and the header element are all expected in this
        /// namespace, and the SOAP action is built from it by appending "/" and the operation name.
        /// </summary>
        static readonly XNamespace Ns = "http://webservice.boligmappa.no/BoligmappaApi.asmx";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        // The service is ASMX, so the client serializes its messages with XmlSerializer.
        static XElement Envelope(object request, string operation)
        {
            var converter = TypedMessageConverter.Create(request.GetType(), Ns.NamespaceName + "/" + operation, new XmlSerializerFormatAttribute());
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
                converter.ToMessage(request, MessageVersion.Soap11).WriteMessage(writer);
            return XElement.Parse(text.ToString());
        }

        static XElement Operasjon(object request, string operation)
        {
            // If the body holds no element of that name this gives null, and the caller's next
            // Element call throws.
            return Envelope(request, operation).Element(Soap + "Body").Element(Ns + operation);
        }

        [Fact]
        public void Opprett_anlegg_har_autentisering_operasjonen_og_medlemmene()
        {
            // Empty objects are enough here: the test checks structure, and only applicationName
            // carries a value.
            var envelope = Envelope(new CreateBuildingPlantRequest(new UserAuthentication(), new BuildingInput(), new Matrikkel(), "Melrefen"), "CreateBuildingPlant");

            Assert.NotNull(envelope.Element(Soap + "Header").Element(Ns + "UserAuthentication"));
            // Single also proves that the body holds nothing besides the operation element.
            var operasjon = envelope.Element(Soap + "Body").Elements().Single();
            Assert.Equal(Ns + "CreateBuildingPlant", operasjon.Name);
            // The sequence compare checks order as well, and shows that the authentication from
            // the header is not repeated inside the body.
            Assert.Equal(new[] { Ns + "building", Ns + "matrikkel", Ns + "applicationName" }, operasjon.Elements().Select(e => e.Name));
            Assert.Equal("Melrefen", (string)operasjon.Element(Ns + "applicationName"));
        }

        [Fact]
        public void Jobb_og_tilgjengelighet_har_operasjonen_og_verdiene()
        {
            // The three null arguments are not checked; the assert below reads members as strings,
            // so the ints 4711 and 12 must come out as the text "4711" and "12".
            var jobb = Operasjon(new AddJob(new UserAuthentication(), 4711, new Job(), 12, null, null, null, "Samsvarserklæring", "Melrefen"), "AddJob");

            Assert.Equal(new[] { "4711", "12", "Samsvarserklæring", "Melrefen" }, new[] { "plantId", "chapterOneDocumentId", "documentName", "applicationName" }.Select(m => (string)jobb.Element(Ns + m)));
            // IsAvailable takes only the authentication and the application name, and its
            // operation element is checked the same way.
            Assert.Equal("Melrefen", (string)Operasjon(new IsAvailable(new UserAuthentication(), "Melrefen"), "IsAvailable").Element(Ns + "applicationName"));
        }
    }
}
