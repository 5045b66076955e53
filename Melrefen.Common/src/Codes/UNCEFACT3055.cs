namespace Melrefen.Common.Codes
{
	/// <summary>
	/// UN/CEFACT 3055 code list responsible agency codes.
	/// </summary>
	public class UNCEFACT3055 : Code<UNCEFACT3055.Codes>
	{
		public enum Codes
		{
			UNECE
		}

		/// <summary>
		/// Row order must follow the enum; the code column holds the number, not the enum name.
		/// </summary>
		private static readonly string[,] List =
		{
			{ "6", "UN/ECE" }
		};

		public UNCEFACT3055(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}

		public string GetCodeValue()
		{
			return GetCodeAsString();
		}
	}
}
