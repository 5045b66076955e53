using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2;

namespace Melrefen.Common.Formats.EHF
{
	/// <summary>
	/// Writes one UBL document (invoice, credit note, order or reminder) with the cac and cbc
	/// prefixes and the document's own namespace as the default one.
	/// </summary>
	public class Serializer : ISerializer
	{
		private readonly object _document;

		public Serializer(object document)
		{
			_document = document;
		}

		public void Serialize(Stream stream)
		{
			XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
			namespaces.Add("cac", Namespaces.Cac);
			namespaces.Add("cbc", Namespaces.Cbc);

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			settings.Indent = true;

			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				new XmlSerializer(_document.GetType()).Serialize(writer, _document, namespaces);
			}
		}
	}
}
