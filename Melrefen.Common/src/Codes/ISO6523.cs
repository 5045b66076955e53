namespace Melrefen.Common.Codes
{
	/// <summary>
	/// ISO 6523 ICD codes, the identifier schemes of party identifiers.
	/// </summary>
	public class ISO6523 : Code<ISO6523.Codes>
	{
		public enum Codes
		{
			NO_ORGNR
		}

		private static readonly string[,] List =
		{
			{ "0192", "Enhetsregisteret ved Bronnoysundregisterne" }
		};

		public ISO6523(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}
	}
}
