namespace Melrefen.Common.Codes
{
	/// <summary>
	/// UNCL 4461 payment means codes.
	/// </summary>
	public class UNCL4461 : Code<UNCL4461.Codes>
	{
		public enum Codes
		{
			DebitTransfer
		}

		/// <summary>
		/// One row per enum member, in enum order, since (int)code selects the row.
		/// </summary>
		private static readonly string[,] List =
		{
			{ "31", "Debit transfer" }
		};

		public UNCL4461(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}

		public string GetCodeValue()
		{
			return GetCodeAsString();
		}
	}
}
