/*
 * Defines KursFortegnelse, a MelrefenObject keyed by Dba that owns a numbered list of ElKurs
 * entries, plus its id struct. LeggTilKurs appends an ElKurs and numbers it by position, FinnKurs
 * looks an entry up by that number, and FjernAlleKurser empties the list so numbering starts over.
 * ElKurs keeps its Vern and Kabel data in two nested structs held as public fields.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
	[Serializable]
	public struct KursFortegnelseId
	{
		public readonly int Dba;

		public KursFortegnelseId(int Dba)
		{
			this.Dba = Dba;
		}

		public static MelrefenObjectId<KursFortegnelseId> Create(int Dba)
		{
			return new MelrefenObjectId<KursFortegnelseId>(
				TypeId.KursFortegnelse, new KursFortegnelseId(Dba));
		}

		public static bool TryGetValues(MelrefenObjectId Id, ref KursFortegnelseId IdValues)
		{
			return MelrefenObjectId<KursFortegnelseId>.TryGetValues(Id, ref IdValues);
		}
	}

	[Serializable]
	public class KursFortegnelse : MelrefenObject
	{
        #region Public methods

        public override TypeId Type { get { return TypeId.KursFortegnelse; } }

		/// <summary>
		/// Uses the readonly _dba, which only the two-argument constructor sets; the parameterless
		/// constructor leaves it 0.
		/// </summary>
		public override MelrefenObjectId GetId()
		{
			return KursFortegnelseId.Create(_dba);
		}


        public enum VerdiKilde
        {
            Ukjent,
            Målt,
            Oppgitt,
            Beregnet
        }
		
		#endregion

        #region Private fields

        /// <summary>
        /// Readonly, so the key cannot change after construction.
        /// </summary>
        private readonly int _dba;

		private List<ElKurs> _kurser = new List<ElKurs>();

        #endregion

        #region Constructors

        public KursFortegnelse() {}

		public KursFortegnelse(string DatabaseTag, int Dba) : base(DatabaseTag)
		{
			_dba = Dba;
		}

		#endregion

        #region Public properties

        public int Dba { get { return _dba; } }

        public int OrdreNummer { get; set; }

		public string JobbNummer { get; set; }

		public string AnleggNr { get; set; }
		public string MålerNr { get; set; }

		public string Fordeling { get; set; }

		// A. Maks feil midlere kortslutningsvekselstrøm
		public decimal IkMaks { get; set; }
		public decimal IkMin { get; set; }

		// B. Midlere feil strøm ved jordfeil
		public decimal IjMin { get; set; }

        // Se VerdiKilde.
		public VerdiKilde KildeKortslutningsVerdier { get; set; }

		public short SystemSpenning { get; set; }

        // TN, TN-C, TN-S, TN-C-S, TT, IT
		public string FordelingsSystem { get; set; }


        public string TypeJordElektrode { get; set; }
		public string TilkoblingsSted { get; set; }
		public string Tilførsel { get; set; }

		public IEnumerable<ElKurs> Kurser { get { return _kurser; } }

        #endregion



        #region Public methods

        // Kursnummeret konfigureres automatisk.
        public void LeggTilKurs(ElKurs kurs)
		{	
			// The add comes first so Count already includes the new entry: the first kurs gets 1,
			// the third gets 3.
			_kurser.Add(kurs);

            // Overwrites any KursNummer the caller set beforehand.
            kurs.KursNummer = (short)_kurser.Count;			
		}

		/// <summary>
		/// Numbering restarts at 1 on the next LeggTilKurs.
		/// </summary>
		public void FjernAlleKurser()
		{
			_kurser.Clear();
		}

		/// <summary>
		/// Returns the first entry with that number, or null; numbers assigned by LeggTilKurs run
		/// from 1 to Count.
		/// </summary>
		public ElKurs FinnKurs(short KursNummer)
		{
			foreach (var kurs in _kurser)
			{
				if (kurs.KursNummer == KursNummer)
					return kurs;
			}

			return null;
		}

        #endregion

    }

	[Serializable]
	public class ElKurs
	{
        #region Public fields

        /// <summary>
        /// Public fields of struct type, so members can be assigned in place, as in kurs.Vern.Type
        /// = ...; a property would return a copy and the compiler would reject such an assignment.
        /// </summary>
        public _Vern Vern;
		public _Kabel Kabel;

        #endregion

        #region Public methods

        public ElKurs() { }

        #endregion
        [Serializable]
        public struct _Vern
        {
            #region Public Properties

            public string Type { get; set; }
            public string In { get; set; }
            public string Karakteristikk { get; set; }

            #endregion
        }
        [Serializable]
        public struct _Kabel
        {
            #region Public Properties

            public decimal Tverrsnitt { get; set; }
            public decimal Lengde { get; set; }
            public string RegInstMetode { get; set; }

            #endregion
        }

        #region Public Properties

        public short KursNummer { get; set; }

		public string Beskrivelse { get; set; }

		public string RekkeKlemmeNummer { get; set; }

		public decimal Jfb { get; set; }

        #endregion



    }
}
