namespace Melrefen.Common.Codes
{
	/// <summary>
	/// UNCL 5189 allowance reason codes.
	/// </summary>
	public class UNCL5189 : Code<UNCL5189.Codes>
	{
		public enum Codes
		{
			Discount
		}

		private static readonly string[,] List =
		{
			{ "95", "Discount" }
		};

		public UNCL5189(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}

		/// <summary>
		/// Builds an instance only to read its text for the given code.
		/// </summary>
		public static string GetText(Codes code)
		{
			return new UNCL5189(code).GetText();
		}
	}
}
