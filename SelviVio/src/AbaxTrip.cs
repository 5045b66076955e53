/*
 * Identity struct and record type for a trip. AbaxTripId.Create wraps a TripId in a
 * MelrefenObjectId<AbaxTripId> tagged TypeId.AbaxTrip, and GetId uses it, so two trips with the
 * same TripId yield equal ids, because equality compares Type and Values. GetValue exposes some
 * properties by field id for generic lookups.
 */
using System;

namespace SelviVio {

	[Serializable]
	public struct AbaxTripId {
		public readonly long TripId;
		public AbaxTripId(long TripId) {
			this.TripId = TripId;
		}

		public static MelrefenObjectId<AbaxTripId> Create(long TripId) {
			return new MelrefenObjectId<AbaxTripId>(TypeId.AbaxTrip, new AbaxTripId(TripId));
		}

		/// <summary>
		/// Succeeds only when Id's runtime type is MelrefenObjectId&lt;AbaxTripId&gt;; otherwise
		/// IdValues is left untouched and false is returned.
		/// </summary>
		public static bool TryGetValues(MelrefenObjectId Id, ref AbaxTripId IdValues) {
			return MelrefenObjectId<AbaxTripId>.TryGetValues(Id, ref IdValues);
		}
	}

	[Serializable]
	public class AbaxTrip : MelrefenObject {

		public override TypeId Type { get { return TypeId.AbaxTrip; } }

		public override MelrefenObjectId GetId() {
			return AbaxTripId.Create(TripId);
		}

		public long TripId { get; set; }

		public string SerialNo { get; set; }

		public DateTime TripDate { get; set; }

		public string StartAddress { get; set; }

		public string EndAddress { get; set; }

		public Int32 Distance { get; set; }

		/// <summary>
		/// Divides in floating point so the fraction is kept, e.g. Distance 12345 gives 12.345.
		/// </summary>
		public float Km { get { return Distance / 1000f; } }

		public string Purpose { get; set; }

		public bool UpdatePurpose { get; set; }

		public string Comment { get; set; }

		public bool UpdateComment { get; set; }

        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.AbaxTrip__Tripid: return TripId;
                case FeltId.AbaxTrip__SerialNo: return SerialNo;
                case FeltId.AbaxTrip__TripDate: return TripDate;
                case FeltId.AbaxTrip__StartAddress: return StartAddress;
                case FeltId.AbaxTrip__EndAddress: return EndAddress;
                case FeltId.AbaxTrip__Distance: return Distance;
                // Purpose, Comment and the two Update flags have no case, so they fall here with
                // any unknown field id and yield null.
                default: return null;
            }
        }
	}
}
