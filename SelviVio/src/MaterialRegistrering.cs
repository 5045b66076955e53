/*
 * Defines the id struct and read options for MaterialRegistrering records. Unlike the other id
 * structs, Create takes the TypeId from the caller, so one Dba-based key can serve more than one
 * object type.
 */
using System;

namespace SelviVio
{
	[Serializable()]
	public struct MaterialRegistreringId
	{
		public readonly int Dba;

		public MaterialRegistreringId(int Dba)
		{
			this.Dba = Dba;
		}

		public static MelrefenObjectId<MaterialRegistreringId> Create(
			TypeId Type, int Dba)
		{
			return new MelrefenObjectId<MaterialRegistreringId>(Type, new MaterialRegistreringId(Dba));
		}

		/// <summary>
		/// Delegates to the generic TryGetValues, which fills IdValues by ref and returns its
		/// result.
		/// </summary>
		public static bool TryGetValues(MelrefenObjectId Id, ref MaterialRegistreringId IdValues)
		{
			return MelrefenObjectId<MaterialRegistreringId>.TryGetValues(Id, ref IdValues);
		}
	}

	[Serializable()]
	public class MaterialRegistreringReadParams : ExtraReadParams
	{	
		public bool LesMedarbeider { get; set; }
		public bool LesVare { get; set; }
		public bool LesOrdre { get; set; }
		public bool LesKunde { get; set; }
	}
}
