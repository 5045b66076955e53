namespace Melrefen.Common.Codes
{
	/// <summary>
	/// One code of a code list: the list's own member, the code as it is written in a document,
	/// and the code's name in the list.
	/// </summary>
	public abstract class Code<T> where T : struct
	{
		private readonly T _code;
		private readonly string _value;
		private readonly string _text;

		protected Code(T code, string value, string text)
		{
			_code = code;
			_value = value;
			_text = text;
		}

		public T GetCode()
		{
			return _code;
		}

		public string GetCodeAsString()
		{
			return _value;
		}

		public string GetText()
		{
			return _text;
		}
	}
}
