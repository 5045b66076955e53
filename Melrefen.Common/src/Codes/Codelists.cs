namespace Melrefen.Common.Codes
{
	/// <summary>
	/// The code lists themselves, as named in a schemeID or listID.
	/// </summary>
	public class Codelists : Code<Codelists.Codes>
	{
		public enum Codes
		{
			UNCL5305,
			UNECE5153
		}

		private static readonly string[,] List =
		{
			{ "UNCL5305", "Duty or tax or fee category code" },
			{ "UNECE5153", "Duty or tax or fee type name code" }
		};

		public Codelists(Codes code) : base(code, List[(int)code, 0], List[(int)code, 1])
		{
		}
	}
}
