using System;

namespace SelviVio
{
	/// <summary>
	/// Each hovedbokkonto record plays three roles.
	/// First of all, it defines a valid account that is currently
	/// in use. Only active accounts will be shown to users.
	/// Second, the account has an account type, that decides
	/// how the account balance behaves over time.
	/// And third, the account record specifies some special settings
	/// to ease the user entry of transactions. In particular the
	/// account record specifies a vat code (mva kode) and a
	/// vat-free version. The user will typically use and the system
	/// will suggest these accounts as the one to use together when
	/// registering sales invoices (salesorders), so that the system
	/// can do all the postings including vat postings automatically,
	/// only having to ask for approval.
	/// </summary>
	[Serializable]
	public class HovedbokKonto : MelrefenObject
	{
        /// <summary>
        /// The type of the object.
        /// </summary>
        public override TypeId Type
        {
            get
            {
                return TypeId.HovedbokKonto;
            }
        }

        /// <summary>
        /// Return the identifier for this object.
        /// </summary>
        /// <returns></returns>
        public override MelrefenObjectId GetId()
        {
            // The year comes first, so the same account number is a separate record in each fiscal
            // year.
            return HovedbokKontoId.Create(RegnskapsÅr, KontoNummer);
        }

        /// <summary>
        /// Construct an object from data read from the database.
        /// In other words - do not call directly.
        /// </summary>
        /// <param name="databaseTag"></param>
        public HovedbokKonto(string databaseTag)
            : base(databaseTag)
        {
        }

		public int         RegnskapsÅr{get;set;}
		public int           KontoNummer{get;set;}
		public HovedbokKontoType     KontoType{get;set;}
		public string                  Navn{get;set;}
		public int				MvaKode{get;set;}
		/// <summary>
		/// Nullable, so an account can carry no rate of its own; null is not the same as a zero
		/// rate.
		/// </summary>
		public decimal?		MvaSats{get;set;}
		/// <summary>
		/// Account number of the vat-free alternative suggested together with this account.
		/// </summary>
		public int	AltKontoMvaFri{get;set;}
		public bool BetalingsKonto{get;set;}

		/// <summary>
		/// Kostnad and Inntekt are the result accounts; Eiendeler and GjeldEgenkapital are the
		/// balance accounts. A type outside these four makes both properties false.
		/// </summary>
		public bool ErResultatKonto
		{
			get
			{
				return KontoType == HovedbokKontoType.Kostnad || KontoType == HovedbokKontoType.Inntekt;
			}
		}

		public bool ErBalanseKonto
		{
			get
			{
				return KontoType == HovedbokKontoType.Eiendeler || KontoType == HovedbokKontoType.GjeldEgenkapital;
			}
		}
	}
}
