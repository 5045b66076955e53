namespace Melrefen.Common.Codes
{
	/// <summary>
	/// UN/ECE 5153 duty, tax or fee type codes.
	/// </summary>
	public class UNECE5153 : Code<UNECE5153.Codes>
	{
		public enum Codes
		{
			VAT
		}

		private static readonly string[,] List =
		{
			{ "VAT", "Value added tax" }
		};

		public UNECE5153(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}
	}
}
