namespace SelviVio {
	/// <summary>
	/// Abstrakt baseklasse for alle typer objekter som inngår i bokføringsregisteret.
	/// </summary>
	[System.Serializable]
	public abstract class MelrefenObject : IValueSource, IConnectableObject {

		/// <summary>
		/// Denne typen objekt representerer i bokføringsregisteret.
		/// </summary>
		public abstract TypeId Type { get ; }

		/// <summary>
		/// Objektets unike Id i datastrukturen.
		/// </summary>
		public abstract MelrefenObjectId GetId();

		public AccessLevel UserAccess { get; set; }

		/// <summary>
		/// Tag knyttet mot objektet fra databasen, benyttes av strukturer som Resultat.Fil() kan gjøre et "reverse lookup"
		/// uten å spørre databasen flere ganger
		/// </summary>
		/// <value>The database tag.</value>
		public readonly string DatabaseTag;

		public MelrefenObject() { }

		public MelrefenObject(string DatabaseTag) {
			this.DatabaseTag = DatabaseTag;
		}

		/// <summary>
		/// Kobler to MelrefenObjecter sammen. Slik at de referer til hverandre. Forventet at "obj" er av forskjellig type enn this.
		/// </summary>
		/// <param name="obj">Hvilket objekt this skal peke på.</param>
		public virtual void ConnectObject(MelrefenObject obj, int connectParm) {
		}

		public static TypeId TypeIdFraFeltId(FeltId feltId)
		{
			// The owning type sits in the upper 16 bits of a FeltId. For example, 0x00030005 maps
			// to TypeId 3.
			return (TypeId)((uint)feltId >> 16);
		}

		/// <summary>
		/// Gives null for every field. Subclasses override this for the fields they expose.
		/// </summary>
		public virtual object GetValue(FeltId feltid) {
			return null;
		}

	}
}
