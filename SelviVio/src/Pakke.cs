/*
 * Describes a package identified by number plus category, with text fields and a specification
 * given as a tree of elements. Each PakkeElement carries its own quantity and prices and holds
 * child elements, so a specification can nest to any depth. PakkeElement implements IEnumerable
 * and has Add, so it can be walked with foreach and built with collection initializer syntax.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    [Serializable]
    public class Pakke : MelrefenObject
    {
        public Pakke()
            : base() { }

        public Pakke(string DatabaseTag)
            : base(DatabaseTag) { }

        public override TypeId Type => TypeId.Pakke;

        public override MelrefenObjectId GetId() => PakkeId.Create(this.PakkeNr, this.PakkeKategori);

        public string PakkeNr { get; set; }

        public int PakkeKategori { get; set; }
        public string Beskrivelse { get; set; }
        public string FagmessigBehandling { get; set; }
        public string Merknad { get; set; }
        public string Enhet { get; set; }

        public PakkeElement Spesifikasjon { get; set; }
    }

    [Serializable]
    public class PakkeElement : IEnumerable<PakkeElement>
    {
        List<PakkeElement> elementer = new List<PakkeElement>();

        public PakkeElementType PostType { get; set; }
        public string Nr { get; set; }
        public int Kategori { get; set; }
        public string Beskrivelse { get; set; }

        public decimal Mengde { get; set; }
        public bool FastMengde { get; set; }
        /// <summary>
        /// Nullable prices keep a missing price distinct from zero.
        /// </summary>
        public decimal? ListePrisMateriell { get; set; }
        public decimal? KostPrisMateriell { get; set; }
        public decimal? PrisMateriell { get; set; }

        public decimal? KostPrisArbeid { get; set; }
        public decimal? PrisArbeid { get; set; }

        public int Count
        {
            get
            {
                return elementer.Count;
            }
        }

        public void Add(PakkeElement element)
        {
            elementer.Add(element);
        }

        /// <summary>
        /// Enumerates only the direct children; walking the whole tree needs recursion.
        /// </summary>
        public IEnumerator<PakkeElement> GetEnumerator()
        {
            return this.elementer.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.elementer.GetEnumerator();
        }
    }
}
