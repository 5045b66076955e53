namespace Melrefen.Common.Codes
{
	/// <summary>
	/// UNCL 5305 duty, tax or fee category codes.
	/// </summary>
	public class UNCL5305 : Code<UNCL5305.Codes>
	{
		public enum Codes
		{
			StandardRate,
			Exempt,
			ExemptForResale,
			ReverseCharge,
			OutsideOfScope
		}

		/// <summary>
		/// Five rows for five members in the same order; reordering either side pairs a code with
		/// the wrong category.
		/// </summary>
		private static readonly string[,] List =
		{
			{ "S", "Standard rate" },
			{ "E", "Exempt from tax" },
			{ "AB", "Exempt for resale" },
			{ "AE", "VAT Reverse Charge" },
			{ "O", "Services outside scope of tax" }
		};

		public UNCL5305(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}
	}
}
