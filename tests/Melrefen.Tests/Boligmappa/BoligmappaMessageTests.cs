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
        const string Ns = "http://webservice.boligmappa.no/BoligmappaApi.asmx";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        // The service is ASMX, so the client serializes its messages with XmlSerializer.
        static XElement Envelope(object request, string operation)
        {
            var converter = TypedMessageConverter.Create(request.GetType(), Ns + "/" + operation, new XmlSerializerFormatAttribute());
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
                converter.ToMessage(request, MessageVersion.Soap11).WriteMessage(writer);
            return XElement.Parse(text.ToString());
        }

        [Fact]
        public void RequestCarriesAuthenticationHeaderAndBodyMembers()
        {
            var request = new CreateBuildingPlantRequest(new UserAuthentication(), new BuildingInput(), new Matrikkel(), "Melrefen");

            var envelope = Envelope(request, "CreateBuildingPlant");

            Assert.NotNull(envelope.Element(Soap + "Header").Element(XName.Get("UserAuthentication", Ns)));
            var wrapper = envelope.Element(Soap + "Body").Elements().Single();
            Assert.Equal(XName.Get("CreateBuildingPlant", Ns), wrapper.Name);
            Assert.Equal(new[] { "building", "matrikkel", "applicationName" }, wrapper.Elements().Select(e => e.Name.LocalName));
            Assert.All(wrapper.Elements(), e => Assert.Equal(Ns, e.Name.NamespaceName));
            Assert.Equal("Melrefen", wrapper.Element(XName.Get("applicationName", Ns)).Value);
        }

        [Theory]
        [InlineData(typeof(IsAvailable), "IsAvailable")]
        [InlineData(typeof(AddJob), "AddJob")]
        public void WrapperElementIsTheOperationName(System.Type type, string operation)
        {
            var envelope = Envelope(System.Activator.CreateInstance(type), operation);

            Assert.Equal(XName.Get(operation, Ns), envelope.Element(Soap + "Body").Elements().Single().Name);
        }
    }
}
