namespace Melrefen.Common.Codes
{
	/// <summary>
	/// ISO 4217 currency codes.
	/// </summary>
	public class ISO4217 : Code<ISO4217.Codes>
	{
		public enum Codes
		{
			NOK
		}

		/// <summary>
		/// Keep rows in enum order, since (int)code picks the row for each member.
		/// </summary>
		private static readonly string[,] List =
		{
			{ "NOK", "Norwegian krone" }
		};

		public ISO4217(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}

		public string GetCurrency()
		{
			return GetCodeAsString();
		}

		/// <summary>
		/// Static shortcut that builds a throwaway instance only to read its code.
		/// </summary>
		public static string GetCurrency(Codes code)
		{
			return new ISO4217(code).GetCurrency();
		}
	}
}
