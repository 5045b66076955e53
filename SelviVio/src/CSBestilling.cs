/*
 * Supplies the key and the read and save options for Bestilling objects. BestillingsId keys one by
 * its number, BestillingReadParams holds flags for related data to include in a read, and
 * BestillingSaveParams carries a SpesSaveParams for saving.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct BestillingsId
    {
        public readonly int BestillingsNummer;

        public BestillingsId(int BestillingsNummer)
        {
            this.BestillingsNummer = BestillingsNummer;
        }

        /// <summary>
        /// Returns 0 both for a null id and when TryGetValues reports failure, so 0 also means no
        /// number. Example: an id made by Create(42) gives 42.
        /// </summary>
        public static int GetBestillingsNummer(MelrefenObjectId id)
        {
            if (id != null)
            {
                BestillingsId _id = new BestillingsId();
                if (TryGetValues(id, ref _id))
                {
                    return _id.BestillingsNummer;
                }
            }
            return 0;
        }

        public static MelrefenObjectId<BestillingsId> Create(int BestillingsNummer)
        {
            return new MelrefenObjectId<BestillingsId>(TypeId.Bestilling, new BestillingsId(BestillingsNummer));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref BestillingsId IdValue)
        {
            return MelrefenObjectId<BestillingsId>.TryGetValues(Id, ref IdValue);
        }
    }

    [Serializable]
    public class BestillingReadParams : ExtraReadParams
    {
        public bool LesLeverandør { get; set; }
        public bool LesNotat { get; set; }
        public bool LesSpesifikasjon { get; set; }
        public bool LesEksterneReferanser { get; set; }


        public BestillingReadParams()
        {
            this.LesLeverandør = false;
            this.LesNotat = false;
            this.LesSpesifikasjon = false;
            this.LesEksterneReferanser = false;
        }

        /// <summary>
        /// Sets only three flags, and LesEksterneReferanser keeps the bool default of false. All
        /// parameters are optional, yet a call with no arguments picks the parameterless
        /// constructor instead.
        /// </summary>
        public BestillingReadParams(bool LesLeverandør = false, bool LesNotat = false, bool LesSpesifikasjon = false)
        {
            this.LesLeverandør = LesLeverandør;
            this.LesNotat = LesNotat;
            this.LesSpesifikasjon = LesSpesifikasjon;
        }


    }

    [Serializable]
    public class BestillingSaveParams : ExtraSaveParams
    {
        public SpesSaveParams spesSaveParams { get; set; } 
    }

    
}
