/*
 * Standard text stored under a text number, with an optional linked note. The id is built from
 * TekstNummer, so changing that property changes the object's identity. ConnectObject is how a
 * note read separately is attached to the text. StdTekstReadParam.LesNotat is a flag, passed with
 * reads, that is carried here but not used in this class.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class StdTekstReadParam : ExtraReadParams 
    {
            public bool LesNotat { get; set; }
    }

    [Serializable]
    public struct StdTekstId
    {
        #region Members
        public readonly string TekstNummer;
        #endregion
        #region Construction
        public StdTekstId(string TekstNummer)
        {
            this.TekstNummer = TekstNummer;
        }
        #endregion
        #region Object creation
        public static MelrefenObjectId<StdTekstId> Create(string TekstNummer)
        {
            return new MelrefenObjectId<StdTekstId>(TypeId.StdTekst, new StdTekstId(TekstNummer));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref StdTekstId idValues)
        {
            return MelrefenObjectId<StdTekstId>.TryGetValues(Id, ref idValues);
        }
        #endregion
    }
    #region StdTekst
    [Serializable]
    public class StdTekst : MelrefenObject
    {
        /// <summary>
        /// The connect code that ConnectObject recognises as attaching a note.
        /// </summary>
        public const int ConnectNotat = 1;

        #region Overrides
        public override TypeId Type { get { return TypeId.StdTekst; } }
        /// <summary>
        /// TekstNummer is settable, so an id taken before the number changes will not match one
        /// taken after.
        /// </summary>
        public override MelrefenObjectId GetId() { return StdTekstId.Create(TekstNummer); }
        #endregion

        #region Constructor
        public StdTekst(string DatabaseTag) : base(DatabaseTag) {}
        #endregion

        #region Proporties
        public string TekstNummer { get; set; }

        public string Beskrivelse { get; set; }

        public Notat Notat { get; set; }
        #endregion

        #region Utility
        /// <summary>
        /// Only ConnectNotat has an effect; other codes are ignored. Because of the cast with as,
        /// passing an object that is not a Notat sets Notat to null instead of throwing.
        /// </summary>
        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            switch (connectParm)
            {
                case ConnectNotat:
                    this.Notat = obj as Notat;
                    break;
            }
        }
        #endregion
    }
    #endregion
}
