/*
 * Wraps one Ordre. One constructor reads an existing Ordre with LesKunde, LesBemanning,
 * LesSaksbehandler and LesNotat set. The other starts a new Ordre and accepts only
 * OrdreType.Service. A new Ordre needs an order method set through SettOrdreMetode, such as one
 * returned by HentOrdreMetoder, before Lagre creates it in a single transaction. Lagre on an Ordre
 * that already has a number returns false without saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviVio;

namespace ObmeRia
{
    public class OrdreModel : MelrefenBaseModel
    {
        public SelviVio.Ordre ordre { get; private set; }
        public OrdreModel(IMelrefenClient client, Int32 ordreNummer)
            : base(client)
        {
            var readParams = new OrdreReadParams()
            {
                LesKunde = true,
                LesBemanning = true,
                LesSaksbehandler = true,
                LesNotat = true
            }; 
            ordre = client.ReadOne<Ordre>(OrdreId.Create(ordreNummer), readParams);
        }

        public OrdreModel(IMelrefenClient client, SelviVio.OrdreType ordreType)
            : base(client)
        {
            if (ordreType != OrdreType.Service)
            {
                throw new NotImplementedException("Vi takler bare serviceordrer per nu");
            }
            ordre = new Ordre();
            this.ordre.ordreType = ordreType;
        }

        public MelrefenObjectId<StdOrdreMetodeId> ordreMetodeId { get; set; }
        // Kalles før Lagre() for nye ordre
        public void SettOrdreMetode(MelrefenObjectId metodeId)
        {
            // as yields null when metodeId is not a MelrefenObjectId<StdOrdreMetodeId>, and
            // LagNyOrdre then rejects the null.
            ordreMetodeId = metodeId as MelrefenObjectId<StdOrdreMetodeId>;
        }
        public void SettOrdreMetode(StdOrdreMetode metode)
        {
            SettOrdreMetode(metode.GetId());
        }
        public IEnumerable<StdOrdreMetode> HentOrdreMetoder()
        {
            // Filters order methods by this Ordre's ordreType. It returns null rather than an
            // empty sequence when the read gives null. The Where/Select is lazy and runs only when
            // the caller enumerates it.
            var filter = new OperatorFilter(StdOrdreMetodeFelt.OrdreType, FilterOperator.EqualTo, new FilterValue(this.ordre.ordreType));
            var result = client.Read(new ReadCommand(StdOrdreMetode.TypeId, filter));
            if (result != null)
            {
                return result.Where(obj => (obj is StdOrdreMetode)).Select(obj => obj as StdOrdreMetode);
            }
            return null;
        }

        /// <summary>
        /// Checks run in order: order method, then a nonzero KundeNummer, then that the Kunde can
        /// be loaded. A kunde already present skips the lookup. The Kunde's BetalingsBetingelser
        /// are copied onto the Ordre before it is saved with the chosen method.
        /// </summary>
        private bool LagNyOrdre()
        {
            if (ordreMetodeId == null)
            {
                throw new InvalidOperationException("Ordremetode MÅ være satt på nye ordrer!");
            }
            if (this.ordre.KundeNummer == 0)
            {
                throw new InvalidOperationException("Kunde MÅ være valgt på nye ordrer!");
            }
            else
            {
                if (this.ordre.kunde == null)
                {
                    this.ordre.kunde = GetCachedObject<Kunde>(KundeId.Create(ordre.KundeNummer));
                    if (this.ordre.kunde == null)
                    {
                        throw new InvalidOperationException("Valgt kundenummer er ikke gyldig");
                    }
                }
            }
            this.ordre.BetalingsBetingelser = this.ordre.kunde.BetalingsBetingelser;
            OrdreSaveParams saveParams = new OrdreSaveParams();
            saveParams.StdOrdreMetode = ordreMetodeId;
            Transaction transaction = new Transaction(null);
            transaction.Save(this.ordre, saveParams);

            var commitResult = client.Commit(transaction);
            // Only Committed is read from the result, and the Ordre object is not updated with any
            // saved number here.
            return commitResult.Committed;
        }

        public bool Lagre()
        {
            if (this.ordre.OrdreNummer == 0)
            {
                return LagNyOrdre();
            }
            return false;
        }
    }
}
