using System;

namespace SelviVio
{
	/// <summary>
	/// Norwegian regulations requires that we base at least two different tax tables on level of income,
	/// but in practice virtually any business will need to deal with many different tax rates.
	/// There is one tax rate for most sales transactions - we label them the "MVA kodene" in Melrefen.
	/// 
	/// The tax rate structure in Norway is fairly complex, with many various rates in use. To support
	/// these various systems, most commercial accounting sytems have introduced a parameter table
	/// with the participating accounts and a computational schema.
	/// </summary>
	[Serializable]
	public class MvaType
	{
		/// <summary>
		/// Key of the type inside RegnskapsOppsett; adding a second type with the same code
		/// replaces the first.
		/// </summary>
		public int MvaKode{get;set;}
		public string Beskrivelse{get;set;}
		/// <summary>
		/// Rate as a decimal; the shown code puts no range or unit on it.
		/// </summary>
		public decimal MvaSats{get;set;}
		public int MvaKonto{get;set;}
		public int GrunnlagKonto{get;set;}
		public int GrunnlagMotKonto{get;set;}
		public int RabattKonto{get;set;}
		public string EksternMvaKode{get;set;}
	}
}
