/*
 * Identity struct for a SolvaliaVare row: Create wraps a RowId in a MelrefenObjectId tagged
 * TypeId.SolvaliaVare, and TryGetValues gets it back when the id has that generic type.
 */
using System;

namespace SelviVio {
	[Serializable]
	public struct SolvaliaVareId {
		public readonly int RowId;
		public SolvaliaVareId(int rowId){
			RowId = rowId;
		}

		public static MelrefenObjectId<SolvaliaVareId> Create(int rowId) {
			return new MelrefenObjectId<SolvaliaVareId>(TypeId.SolvaliaVare, new SolvaliaVareId(rowId));
		}

		public static bool TryGetValues(MelrefenObjectId Id, ref SolvaliaVareId idValues) {
			return MelrefenObjectId<SolvaliaVareId>.TryGetValues(Id, ref idValues);
		}
	}
}
