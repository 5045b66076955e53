/*
 * Defines Lager, a MelrefenObject identified by an int Id, and LagerId, which wraps that Id under
 * TypeId.Lager. GetValue serves FeltId.Lager as the Id and returns null for fields it does not
 * list.
 */
using System;

namespace SelviVio
{
	[Serializable()]
	public struct LagerId
	{
		public readonly int Id;

		public LagerId(int Id)
		{
			this.Id = Id;
		}

		public static MelrefenObjectId<LagerId> Create(int Id)
		{
			return new MelrefenObjectId<LagerId>(TypeId.Lager, new LagerId(Id));
		}

		public static bool TryGetValues(MelrefenObjectId Id, ref LagerId IdValues)
		{
			return MelrefenObjectId<LagerId>.TryGetValues(Id, ref IdValues);
		}
	}

	[Serializable()]
	public class Lager : MelrefenObject
	{
		public override TypeId Type { get { return TypeId.Lager; } }

		public override MelrefenObjectId GetId()
		{
			return LagerId.Create(Id);
		}

		public Lager() {}
		public Lager(string DatabaseTag) : base(DatabaseTag) {}

		public int Id { get; set; }
		public string Navn { get; set; }
		public DateTime TimeStamp { get; set; }
		
		public override Object GetValue(FeltId feltid)
		{
			switch (feltid)
			{
				case FeltId.Lager: return Id;
				// Navn is what answers Lager__Beskrivelse.
				case FeltId.Lager__Beskrivelse: return Navn;
				case FeltId.Lager__TimeStamp: return TimeStamp;
			}

			return null;
		}
	}
}
