using System.IO;

namespace Melrefen.Common.Formats.EHF
{
	public interface ISerializer
	{
		/// <summary>
		/// Writes the document as UTF-8 XML to the stream, which is left open.
		/// </summary>
		void Serialize(Stream stream);
	}
}
