using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviVio
{
    /// <summary>
    /// Identifier for the ObjectId of a TypeId.RegSetup ojbect.
    /// </summary>
    [Serializable]
    public struct RegSetupId
    {
        public readonly short basetyp,subbasetyp;
        public RegSetupId(short basetyp, short subbasetyp)
        {
            this.basetyp = basetyp;
            this.subbasetyp = subbasetyp;
        }

        /// <summary>
        /// subbasetyp defaults to 0, the shared setting that covers all objects of the given
        /// basetyp.
        /// </summary>
        public static MelrefenObjectId<RegSetupId> Create(short basetyp, short subbasetyp=0)
        {
            return new MelrefenObjectId<RegSetupId>(TypeId.RegSetup, new RegSetupId(basetyp,subbasetyp));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref RegSetupId IdValues)
        {
            return MelrefenObjectId<RegSetupId>.TryGetValues(Id, ref IdValues);
        }
    }

    /// <summary>
    /// Class for registry setup objects. Registry setup objects enable
    /// certain cutomization of behaviour of objects in the Melrefen
    /// administration tool. The idea if that the system administrator
    /// can switch on or off certain behaviours represented by the available
    /// parameters.
    /// </summary>
    [Serializable]
    public class RegSetup : MelrefenObject
    {
        /// <summary>
        /// The type of the object.
        /// </summary>
        public override TypeId Type
        {
            get
            {
                return TypeId.RegSetup;
            }
        }

        /// <summary>
        /// Return the identifier for this object.
        /// </summary>
        /// <returns></returns>
        public override MelrefenObjectId GetId()
        {
            return RegSetupId.Create(basetyp, subbasetyp);
        }

        /// <summary>
        /// Construct an object from data read from the database.
        /// In other words - do not call directly.
        /// </summary>
        /// <param name="databaseTag"></param>
        public RegSetup(string DatabaseTag)
            : base(DatabaseTag)
        {}

        /// <summary>
        /// The database allows the use of 1-2 integer type primary key.
        /// In issue is not used. Observe that subbasetype 0 has a special meaning.
        /// This is reserved for old data entered earlier when only basetype
        /// was used for identification purposes. subbasetyp 0 feed the settings
        /// for all objects of a given basetyp.
        /// </summary>
        public short basetyp{get;set;}
        public short subbasetyp{get;set;}

        public TypeId ObjectType{get;set;}
        public List<EgdefFeltSetup> EgendefinerteFelt = new List<EgdefFeltSetup>();

        /// <summary>
        /// Linear search in list order; when a FeltId occurs twice, the first entry wins.
        /// </summary>
        public EgdefFeltSetup GetEgdefFeltSetup(FeltId feltId)
        {
            foreach (var item in EgendefinerteFelt)
            {
                if (item.FeltId == feltId)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Null both when the field is not set up and when it has no prompt text.
        /// </summary>
        public string EgendefinertLedetekst(FeltId feltId)
        {
            var egdef = GetEgdefFeltSetup(feltId);
            if (egdef!=null)
                return egdef.LedeTekst;
            return null;
        }

        /// <summary>
        /// Null when the field has no setup or its type has no case here. The new field is built
        /// from its setup entry.
        /// </summary>
        public EgendefinertFelt LagEgendefinertFelt(FeltId feltId)
        {
            var egdefSetup = GetEgdefFeltSetup(feltId);
            if (egdefSetup == null)
                return null;
            switch (egdefSetup.FeltType)
            {
                case EgendefinertFeltType.AlfaNumerisk:
                    return new AlfaNumeriskFelt(egdefSetup);
                case EgendefinertFeltType.Numerisk:
                    return new NumeriskFelt(egdefSetup);
                case EgendefinertFeltType.Dato:
                    return new DatoFelt(egdefSetup);
                case EgendefinertFeltType.UkeNummer:
                    return new UkeNummerFelt(egdefSetup);
                case EgendefinertFeltType.Meny:
                    return new MenyFelt(egdefSetup);
                case EgendefinertFeltType.FlervalgMeny:
                    return new FlervalgMenyFelt(egdefSetup);
            }
            return null;
        }
    }

    [Serializable]
    public class EgdefFeltSetup
    {
        public FeltId        FeltId{get;set;}        // Felt Id for egendefinert felt
        public string        LedeTekst{get;set;}		// Ledetekst for egendefinert felt
        public EgendefinertFeltType FeltType{get;set;}	// Feltipe (AlfaNum, Num, Dato, UkeNr or Meny)
        /// <summary>
        /// Only meaningful for Meny and FlervalgMeny; it may be null for the other types.
        /// </summary>
        public List<EgendefinertMenyElem> Meny{get;set;}			// List of lines when type = Meny/FlervalgMeny
    }
}
