using System;

namespace SelviVio {

	/// <summary>
	/// Abstrakt baseklasse for strukturer som kan brukes til å identifisere datastrukturenes objekter.
	/// </summary>
	[System.Serializable]
	public abstract class MelrefenObjectId {
		public readonly TypeId Type;

		protected MelrefenObjectId(TypeId Type) {
			this.Type = Type;
		}

		public override bool Equals(object obj) {
			return base.Equals(obj);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static bool operator ==(MelrefenObjectId Id1, MelrefenObjectId Id2) {
			if ((object)Id1 == null) return (object)Id2 == null;
			return Id1.Equals(Id2);
		}

		public static bool operator !=(MelrefenObjectId Id1, MelrefenObjectId Id2) {
			if ((object)Id1 == null) return (object)Id2 != null;
			return !Id1.Equals(Id2);
		}
	}

	/// <summary>
	/// En type for Ids som ikke benytter struct'en EmptyObjectId
	/// </summary>
	[System.Serializable]
	public class EmptyObjectId : MelrefenObjectId {
		public EmptyObjectId(TypeId Type)
			: base(Type) { }

		public override bool Equals(object obj) {
			var _ooid = obj as EmptyObjectId;
			if (_ooid == null) return false;
			return (this.Type == _ooid.Type);
		}

		public override int GetHashCode() {
			return Type.GetHashCode();
		}
	}

	/// <summary>
	/// Denne generiske typen instansieres ved at Values settes til den struct'en som gjelder for MelrefenObject.
	/// </summary>
	/// <typeparam name="T">struct for den respektive MelrefenObject.</typeparam>
	[System.Serializable]
	public class MelrefenObjectId<T> : MelrefenObjectId where T : struct {
		public T Values;

		public MelrefenObjectId(TypeId Type, T Values)
			: base(Type) {
			this.Values = Values;
		}

		public override int GetHashCode() {
			return Values.GetHashCode() ^ Type.GetHashCode();
		}

		public override bool Equals(object obj) {
			var _ooid = obj as MelrefenObjectId<T>;
			if (_ooid == null) return false;
			return Type == _ooid.Type && Values.Equals(_ooid.Values);
		}

		/// <summary>
		/// Kaster et kjent MelrefenObjectId til en MelrefenObjectId&lt;T&gt; og henter ut verdiene dersom kastingen lykkes.
		/// </summary>
		/// <param name="Id">MelrefenObjectId som skal kastes til en MelrefenObjectId&lt;T&gt;</param>
		/// <param name="OutValues">Ved suksess settes denne til structen i MelrefenObjectId&lt;T&gt;</param>
		public static bool TryGetValues(MelrefenObjectId Id, ref T OutValues) {
			if (Id is MelrefenObjectId<T>) {
				OutValues = (Id as MelrefenObjectId<T>).Values;
				return true;
			}
			return false;
		}
	}

}
