namespace Melrefen.Common.Codes
{
	/// <summary>
	/// PEPPOL electronic address identifier schemes (EAS), the schemes of endpoint identifiers.
	/// </summary>
	public class EAID : Code<EAID.Codes>
	{
		public enum Codes
		{
			Enhetsregisteret,
			SwedishVATNumber,
			DanishMinistryOfTaxation
		}

		private static readonly string[,] List =
		{
			{ "0192", "Enhetsregisteret ved Bronnoysundregisterne" },
			{ "9955", "Swedish VAT number" },
			{ "9904", "Danish Ministry of Taxation, Central Customs and Tax Administration" }
		};

		public EAID(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}
	}
}
