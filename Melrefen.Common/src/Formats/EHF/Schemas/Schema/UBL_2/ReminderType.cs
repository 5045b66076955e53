/*
 * Maps the UBL 2.1 Reminder root for XmlSerializer with only a monetary total and repeated
 * ReminderLine elements.
 */
using System.Xml.Serialization;

namespace Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2
{
	/// <summary>
	/// The UBL 2.1 Reminder document.
	/// </summary>
	[XmlRoot("Reminder", Namespace = Namespaces.Reminder)]
	[XmlType(Namespace = Namespaces.Cac)]
	public class ReminderType
	{
		public MonetaryTotalType LegalMonetaryTotal { get; set; }
		[XmlElement] public ReminderLineType[] ReminderLine { get; set; }
	}
}
