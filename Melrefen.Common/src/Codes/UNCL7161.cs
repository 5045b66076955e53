namespace Melrefen.Common.Codes
{
	/// <summary>
	/// UNCL 7161 special service (charge reason) codes.
	/// </summary>
	public class UNCL7161 : Code<UNCL7161.Codes>
	{
		public enum Codes
		{
			InvoicingService
		}

		/// <summary>
		/// Rows follow enum order; an int cast to Codes beyond the table throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static readonly string[,] List =
		{
			{ "IS", "Invoicing service" }
		};

		public UNCL7161(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}

		public static string GetText(Codes code)
		{
			return new UNCL7161(code).GetText();
		}
	}
}
