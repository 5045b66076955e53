/*
 * Defines LagerStatus, a MelrefenObject keyed by three parts (LagerId, Varenr and Fagområde), and
 * the LagerStatusId struct that carries them under TypeId.LagerStatus. The quantity properties are
 * plain values that GetValue exposes only in part.
 */
using System;

namespace SelviVio
{
	[Serializable()]
	public struct LagerStatusId
	{
		public readonly int LagerId;
		/// <summary>
		/// The only reference-type part of the key; a null Varenr is stored as it is.
		/// </summary>
		public readonly string Varenr;
		public readonly int Fagområde;

		public LagerStatusId(int LagerId, string Varenr, int Fagområde)
		{
			this.LagerId = LagerId;
			this.Varenr = Varenr;
			this.Fagområde = Fagområde;
		}

		public static MelrefenObjectId<LagerStatusId> Create(
			int LagerId, string Varenr, int Fagområde)
		{
			return new MelrefenObjectId<LagerStatusId>(TypeId.LagerStatus, 
				new LagerStatusId(LagerId, Varenr, Fagområde));
		}

		public static bool TryGetValues(MelrefenObjectId Id, ref LagerStatusId IdValues)
		{
			return MelrefenObjectId<LagerStatusId>.TryGetValues(Id, ref IdValues);
		}
	}

	[Serializable()]
	public class LagerStatus : MelrefenObject
	{
		public override TypeId Type { get { return TypeId.LagerStatus; } }

		/// <summary>
		/// Changing any of the three key properties changes the id returned.
		/// </summary>
		public override MelrefenObjectId GetId()
		{
			return LagerStatusId.Create(LagerId, Varenr, Fagområde);
		}

		public LagerStatus() {}
		public LagerStatus(string DatabaseTag) : base(DatabaseTag) {}

		public int LagerId { get; set; }
		public string Varenr { get; set; }

		// Varenavn  
		public string Navn { get; set; }

		public decimal Beholdning { get; set; }
		public decimal Disponibel { get; set; }
		public decimal Bestilling { get; set; }

		// Sum i ordre fra ordreposten.
		public decimal IOrdre { get; set; }

		public decimal SumResOrdre { get; set; }	
		public decimal Prognose { get; set; }
		public decimal Reservert { get; set; }

		public int Fagområde { get; set; }

		/// <summary>
		/// FeltId.LagerStatus itself maps to Varenr; quantities other than Beholdning are not
		/// served and return null.
		/// </summary>
		public override Object GetValue(FeltId feltid)
		{
			switch (feltid)
			{
				case FeltId.LagerStatus__LagerId		: return LagerId;
				case FeltId.LagerStatus				: return Varenr;
				case FeltId.LagerStatus__Navn1		: return Navn;
				case FeltId.LagerStatus__Beholdning	: return Beholdning;
				case FeltId.LagerStatus__Fagområde	: return Fagområde;
			}

			return null;
		}
	}

}
