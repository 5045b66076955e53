using System;
using System.Collections.Generic;

namespace SelviVio {
	/// <summary>
	/// Abstrakt baseklasse for alle typer objekter som er organisert i et tréstruktur.
	/// </summary>
	[System.Serializable]
	public abstract class MelrefenTreeObject : MelrefenObject {

		public MelrefenTreeObject() { }

		public MelrefenTreeObject(string DatabaseTag) : base(DatabaseTag) { }

		/// <summary>
		/// Objektet i hierarkiet over dette objektet.
		/// </summary>
		public MelrefenTreeObject parent { get; protected set; }

		protected List<MelrefenTreeObject> _children = new List<MelrefenTreeObject>();

		/// <summary>
		/// En oppregning som inneholder alle subobjekter til dette objektet
		/// </summary>
		public IEnumerable<MelrefenTreeObject> children { get {
			return _children;
		} }

		/// <summary>
		/// Antallet objekter i children
		/// </summary>
		public int childCount {
			get {
				return _children.Count;
			}
		}

		/// <summary>
		/// En oppregning som inneholder alle objektene i treet
		/// </summary>
		public IEnumerable<MelrefenTreeObject> Flatten { get {
			// Pre-order and lazy: this node first, then each child's subtree depth first. Changing
			// a child list while enumerating makes the list enumerator throw.
			yield return this;
			foreach (MelrefenTreeObject o in children){
				foreach (MelrefenTreeObject p in o.Flatten){
					yield return p;
				}
			}
		} }

		/// <summary>
		/// Legger til et gitt MelrefenTreeObject som subobjekt til this
		/// </summary>
		/// <param name="child">child</param>
		public void AddChild(MelrefenTreeObject child) {
			// Only the child's parent reference is replaced. A previous parent's list still holds
			// the child, and adding the same child twice lists it twice.
			child.parent = this;
			_children.Add(child);
		}

		/// <summary>
		/// Finner subobjekter av en gitt type som godkjennes av et betingelsesfunksjon
		/// </summary>
		/// <param name="Result">I denne listen legges alle funnene</param>
		/// <param name="Predicate">En predikatfunksjon som tar en forekomst av objektet som parameter og returnerer om denne godkjennes som funn</param>
		/// <param name="Recursive">Om også barna til barna skal inkluderes, dvs alle nivåer under dette knuteobjektet</param>
		/// <typeparam name="T">Typen objekt som skal søkes etter</typeparam>
		private void _FindChildren<T>(List<T> Result, Func<T,bool> Predicate, bool Recursive) where T : MelrefenTreeObject {

			foreach (var ch in _children){
				var T_ch = ch as T;
				if (T_ch != null && Predicate(T_ch)) Result.Add(T_ch);
				// Recursion goes into every child, even ones that are not T or fail the predicate,
				// so matches below them are still found.
				if (Recursive) ch._FindChildren<T>(Result, Predicate, Recursive);
			}
		 }

		/// <summary>
		/// Finner alle knuteobjekter av en gitt type som godkjennes av et betingelsesfunksjon
		/// </summary>
		/// <param name="Predicate">En predikatfunksjon som tar en forekomst av objektet som parameter og returnerer om denne godkjennes som funn</param>
		/// <param name="Recursive">Om også barna til barna skal inkluderes, dvs alle nivåer under dette knuteobjektet</param>
		/// <typeparam name="T">Typen objekt som skal søkes etter</typeparam>
		public List<T> FindChildren<T>(Func<T, bool> Predicate, bool Recursive = false) where T : MelrefenTreeObject {
			var result = new List<T>();
			// This node itself is never tested. Without Recursive, only direct children are
			// checked.
			this._FindChildren<T>(result, Predicate, Recursive);
			return result;
		}

	}
}
