namespace Melrefen.Common.Codes
{
	/// <summary>
	/// ISO 3166-1 alpha-2 country codes.
	/// </summary>
	public class ISO3166 : Code<ISO3166.Codes>
	{
		public enum Codes
		{
			NO
		}

		/// <summary>
		/// Row i belongs to enum value i, because the constructor indexes List by (int)code.
		/// </summary>
		private static readonly string[,] List =
		{
			{ "NO", "Norway" }
		};

		public ISO3166(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}
	}
}
