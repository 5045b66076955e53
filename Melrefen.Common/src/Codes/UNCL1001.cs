namespace Melrefen.Common.Codes
{
	/// <summary>
	/// UNCL 1001 document name codes.
	/// </summary>
	public class UNCL1001 : Code<UNCL1001.Codes>
	{
		public enum Codes
		{
			CommercialInvoice,
			CreditNote
		}

		/// <summary>
		/// Row i belongs to enum value i, so a new member without its row throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static readonly string[,] List =
		{
			{ "380", "Commercial invoice" },
			{ "381", "Credit note" }
		};

		public UNCL1001(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}

		public static string GetCodeValue(Codes code)
		{
			return new UNCL1001(code).GetCodeAsString();
		}
	}
}
