/*
 * Models an appointment and how it is read. AvtaleReadParams says whether a read should fetch the
 * attached note, and AvtaleId keys an Avtale by its int Id. GetValue exposes selected properties
 * by FeltId, and ConnectObject attaches a loaded Notat afterwards.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class AvtaleReadParams : ExtraReadParams
    {
        public bool LesNotat { get; set; }
        /// <summary>
        /// A call with no arguments picks this constructor over the one whose only parameter is
        /// optional. Both constructors leave LesNotat false unless told otherwise.
        /// </summary>
        public AvtaleReadParams()
        {
           
            this.LesNotat = false;
        }

        public AvtaleReadParams(bool lesNotat = false)
        {
            this.LesNotat = lesNotat;
        }
    }



    [Serializable]
    public struct AvtaleId
    {
        public readonly int Id;

        public AvtaleId(int Id)
        {
            this.Id = Id;
        }

        public static MelrefenObjectId<AvtaleId> Create(int Id)
        {
            return new MelrefenObjectId<AvtaleId>(TypeId.Avtale, new AvtaleId(Id));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref AvtaleId IdValues)
        {
            return MelrefenObjectId<AvtaleId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class Avtale : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.Avtale;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return AvtaleId.Create(this.Id);
        }

        /// <summary>
        /// This is the only connect code ConnectObject acts on.
        /// </summary>
        public const int ConnectNotat = 1;

        /// <summary>
        /// Leaves Id at 0, so GetId on such an object yields AvtaleId 0, since Id has a private
        /// setter.
        /// </summary>
        public Avtale() { }

        public Avtale(string DatabaseTag, int Id) : base(DatabaseTag) 
        {
            this.Id = Id;
        }

        public int Id { get; private set; }
        public AvtaleType AvtaleType { get; set; }
        public int TypeKode { get; set; }
        public int MedarbeiderNummer { get; set; }
        public DateTime Start { get; set; }
        public DateTime Slutt { get; set; }
        public string Beskrivelse { get; set; }
        public string Stikkord { get; set; }
        public string Sted { get; set; }
        public string ExternId { get; set; }
        public int OrdreNummer { get; set; }
        public string JobbNummer { get; set; }
        public string NotatOld { get; set; }
        public Notat Notat { get; set; }

        /// <summary>
        /// Value types come back boxed. Fields without a case, including NotatOld and Notat, return
        /// null, as does any unknown FeltId. Example: FeltId.Ordre on an Avtale with OrdreNummer 17
        /// returns a boxed int 17.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.Avtale__Slutt:
                    return this.Slutt;
                case FeltId.Avtale__Start:
                    return this.Start;
                case FeltId.Avtale__Beskrivelse:
                    return this.Beskrivelse;
                case FeltId.Avtale__Stikkord:
                    return this.Stikkord;
                case FeltId.Avtale__ExternId:
                    return this.ExternId;
                case FeltId.Ordre:
                    return this.OrdreNummer;
                case FeltId.Medarb:
                    return this.MedarbeiderNummer;

                default:
                    return null;
            }

        }



        /// <summary>
        /// Only a Notat whose notatType is NotatType.notat is kept. Other note types, other objects
        /// and other connect codes leave Notat unchanged, and a second matching note replaces the
        /// first.
        /// </summary>
        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            if (connectParm == ConnectNotat)
            {
                Notat notat = obj as Notat;
                if (notat != null)
                {
                    if (notat.notatType == NotatType.notat)
                    {
                        this.Notat = notat;
                    }
                };
            }
        }

    }
}
