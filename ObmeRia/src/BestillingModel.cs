/*
 * Wraps one Bestilling for editing. One constructor starts a blank one, and the other reads an
 * existing one by number with three true read flags. The methods add and remove Spesifikasjon
 * posts and resum the totals after each change. They also save through one client transaction and
 * export to the Leverandør. Vare, Fagomr and Leverandør objects come through the inherited cache,
 * so a repeated lookup of the same id is answered without another client read. Saving and
 * exporting append errors to the inherited error list rather than throwing, and callers read them
 * through LastErrorMessage.
 */
using SelviVio;
using System;
using System.Collections.Generic;

namespace ObmeRia
{
    public class BestillingModel : MelrefenBaseModel
    {
        /// <summary>
        /// Set only by the constructors and read by every method. The post methods and Lagre also
        /// need its Spesifikasjon to be non-null.
        /// </summary>
        public SelviVio.Bestilling bestilling { get; private set; }

        public BestillingModel(IMelrefenClient client)
            : base(client)
        {
            this.bestilling = new SelviVio.Bestilling();
            // The Spesifikasjon is created up front because the post methods and Lagre dereference
            // bestilling.Spesifikasjon without a null check.
            bestilling.Spesifikasjon = new SelviVio.BestillingSpesifikasjon(true);
            // DateTime.Now keeps the time of day, unlike SendtDato in SendBestilling, which takes
            // DateTime.Today.
            bestilling.BestillingsDato = System.DateTime.Now;
        }

        public BestillingModel(IMelrefenClient client, Int32 bestillingsnummer)
            : base(client)
        {
            var bestillingsId = SelviVio.BestillingsId.Create(bestillingsnummer);
            SelviVio.BestillingReadParams extraParams = new SelviVio.BestillingReadParams(true, true, true);
            // Read straight through the client rather than GetCachedObject, so the Bestilling
            // itself is never placed in the model's cache.
            bestilling = client.ReadOne<Bestilling>(bestillingsId, extraParams);
        }

        #region Spesifikasjon inneholder bestillingens Spesifikasjonsposter
        /// <summary>
        /// Recomputes totals starting from the Spesifikasjon's StartPost. Every add and delete
        /// method in this class calls it afterwards so sums stay in step with the posts.
        /// </summary>
        public void ResummerSpesifikasjon()
        {
            bestilling.Spesifikasjon.StartPost.Resummer();
        }
        #endregion

        #region VarePrisSett
        /// <summary>
        /// Picks the price for a Vare. With a nonzero LeverandørNummer it looks up the Vare's
        /// Fagomr, asks it for that Leverandør's price type, and returns the Vare price with that
        /// PrisId. If any of those steps yields null, or the number is 0, it falls back to the
        /// first entry of vare.Pris. It returns null when that list is empty. Example:
        /// LeverandørNummer 0 with three prices gives Pris[0].
        /// </summary>
        protected VarePris GetVarePrisSett(Vare vare)
        {
            if (bestilling.LeverandørNummer != 0)
            {
                Fagomr fagomr = GetCachedObject<Fagomr>(FagomrId.Create(vare.FagområdeId));
                if (fagomr != null)
                {
                    var prisType = fagomr.LeverandørsPrisType(bestilling.LeverandørNummer);
                    if (prisType != null)
                    {
                        var varePris = vare.GetPris(prisType.PrisId);
                        if (varePris != null)
                        {
                            return varePris;
                        }
                    }
                }
            }
            if (vare.Pris.Count > 0) // Ingen prissæringer - bruk første pris
            {
                return vare.Pris[0];
            }
            return null;
        }
        #endregion

        #region Legg til og slette spesifikasjonsposter
        /// <summary>
        /// Appends a Vare post, copies the Bestilling's OrdreNummer and JobbNummer into its Kalk
        /// data, and sets the Vare key. It then fills Vare data and prices, sets Antall and resums.
        /// The two as-casts rely on AddSpesPost(SpesPostType.Vare) giving a post whose Info is a
        /// SpesVare and whose Kalk is a BestSpesKalkData.
        /// </summary>
        public SpesPost LeggTilVare(string varenummer, Int32 fagområde, decimal antall)
        {
            var spesPost = bestilling.Spesifikasjon.AddSpesPost(SpesPostType.Vare);
            var spesVare = spesPost.Info as SpesVare;
            var spesKalk = spesPost.Kalk as BestSpesKalkData;
            spesKalk.OrdreNummer = bestilling.OrdreNummer;
            spesKalk.JobbNummer = bestilling.JobbNummer;
            spesVare.VareNummer = varenummer;
            spesVare.Fagområde = fagområde;
            OppdaterVareData(spesVare, (BestSpesKalkData)spesPost.Kalk);
            spesKalk.Antall = antall;
            this.ResummerSpesifikasjon();
            return spesPost;
        }
        
        /// <summary>
        /// Looks up the Vare through the cache by VareNummer and Fagområde. When found, it copies
        /// the Vare data into the SpesVare and, if GetVarePrisSett finds a price, sets prices on
        /// the Kalk data. An unknown Vare leaves both arguments untouched. No resum happens here,
        /// so callers other than LeggTilVare should call ResummerSpesifikasjon afterwards.
        /// </summary>
        public void OppdaterVareData(SpesVare spesVare, BestSpesKalkData spesKalk)
        {
            var vare = GetCachedObject<Vare>(VareId.Create(spesVare.VareNummer, spesVare.Fagområde));
            if (vare != null)
            {
                spesVare.SettVareData(vare);
                VarePris varePris = GetVarePrisSett(vare);
                if (varePris != null)
                {
                    spesKalk.SettPriser(vare, varePris);
                }
            }
        }

        /// <summary>
        /// Deletes every post that FinnVarer returns, passing fagområde before varenummer, and
        /// resums once after all deletions. It returns how many posts were removed. With no match
        /// it returns 0 and skips the resum.
        /// </summary>
        public Int32 SlettVare(string varenummer, Int32 fagområde)
        {
            List<SpesPost> spesPosts = bestilling.Spesifikasjon.FinnVarer(fagområde, varenummer);
            if (spesPosts.Count > 0)
            {
                foreach (var sp in spesPosts)
                {
                    bestilling.Spesifikasjon.SlettPost(sp);
                }
                this.ResummerSpesifikasjon();
                return spesPosts.Count;
            }
            return 0;
        }

        /// <summary>
        /// Deletes one post and resums. The string overload below also ends up here once it has
        /// found its post.
        /// </summary>
        public void SlettPost(SpesPost spesPost)
        {
            bestilling.Spesifikasjon.SlettPost(spesPost);
            this.ResummerSpesifikasjon();
        }

        /// <summary>
        /// Sletter en spesifikasjonspost med angitt database tag
        /// </summary>
        /// <param name="databaseTag">Spesifikasjonspostens unike databaseTag</param>
        /// <returns><c>true</c> hvis spesifikkjonspost ble funnet og slettet, ellers false.</returns>
        public bool SlettPost(string databaseTag)
        {
            if (string.IsNullOrEmpty(databaseTag))
            {
                throw new System.InvalidOperationException("BestillingMode.SlettPost(): databaseTag kan ikke være null eller blank!");
            }
            // The predicate skips posts with an empty DatabaseTag. Only the first match is
            // removed, so each further post sharing the same tag needs its own call.
            var istedet = bestilling.Spesifikasjon.FinnFørsteSpesPost((sp) => !string.IsNullOrEmpty(sp.DatabaseTag) && sp.DatabaseTag == databaseTag);
            if (istedet != null)
            {
                SlettPost(istedet);
                return true;
            }
            return false;
        }
        #endregion

        #region Lagre bestilling, spesifikasjonsposter og send bestilling
        /// <summary>
        /// Saves the Bestilling as one command in a new Transaction and commits it through the
        /// client. The Spesifikasjon is included unless lagreSpesifikasjon is false. On commit, the
        /// saved id sets BestilllingsNummer, so a new Bestilling gets its number here. A spec
        /// result also updates the posts' database tags. On failure the most specific message
        /// available is added to the error list and false is returned.
        /// </summary>
        public bool Lagre(bool lagreSpesifikasjon = true)
        {
            SelviVio.Transaction transaction = new SelviVio.Transaction(null);

            SelviVio.BestillingSaveParams bsp = new SelviVio.BestillingSaveParams();
            if (lagreSpesifikasjon)
            {
                bsp.spesSaveParams = new SelviVio.SpesSaveParams(this.bestilling.Spesifikasjon);
            }

            // The index identifies this save command inside the transaction, so its result can be
            // picked out after Commit.
            var index = transaction.Save(bestilling, bsp);
            var transactionResult = client.Commit(transaction);
            if (transactionResult != null)
            {
                var commandResult = transactionResult.GetResult(index);
                if (transactionResult.Committed)
                {
                    if (commandResult != null)
                    {
                        bestilling.BestilllingsNummer = SelviVio.BestillingsId.GetBestillingsNummer(commandResult.SavedId);
                        if (commandResult.spesResult != null)
                        {
                            // This step uses bsp.spesSaveParams, which is only assigned when
                            // lagreSpesifikasjon is true.
                            bsp.spesSaveParams.OppdaterDatabaseTags(commandResult.spesResult);
                        }
                    }
                    if (lagreSpesifikasjon)
                    {
                        // TømSletteListe runs only after a committed save that included the
                        // Spesifikasjon. A failed commit, or a save with lagreSpesifikasjon false,
                        // skips it.
                        this.bestilling.Spesifikasjon.TømSletteListe();
                    }
                    return true;
                }
                else
                {
                    // Message priority: the command's own Message first, then the transaction's
                    // ErrorMessage, then a generic text.
                    if (commandResult != null && !string.IsNullOrEmpty(commandResult.Message))
                    {
                        this._errorMessages.Add($"Feil ved lagring: {commandResult.Message}");
                    }
                    else if (!string.IsNullOrEmpty(transactionResult.ErrorMessage))
                    {
                        this._errorMessages.Add($"Feil ved lagring: {transactionResult.ErrorMessage}");
                    }
                    else
                    {
                        this._errorMessages.Add($"Ukjent feil ved lagring av bestilling.");
                    }
                }
            }
            else
            {
                this._errorMessages.Add($"Ukjent feil ved lagring av bestilling: Commit() returnerte null");
            }
            return false;
        }

        /// <summary>
        /// Exports only when LeverandørNummer is nonzero and the Leverandør has
        /// KanSendeBestillinger set. The Leverandør is loaded from the cache if not already
        /// present. After a successful export, SendtDato becomes today and the Bestilling is saved
        /// without its Spesifikasjon. That save's result is not checked, so true reports the export
        /// alone. A failed export adds the exporter's ErrorMessage when it has one, and otherwise
        /// returns false with no message.
        /// </summary>
        public bool SendBestilling()
        {
            if (bestilling.LeverandørNummer != 0)
            {
                if (bestilling.Leverandør == null)
                {
                    bestilling.Leverandør = GetCachedObject<Leverandør>(LeverandørId.Create(bestilling.LeverandørNummer));
                }
                if ((bestilling.Leverandør != null)
                    && (bestilling.Leverandør.KanSendeBestillinger))
                {
                    BestillingEksport.BestillingEksportør eksportør = new BestillingEksport.BestillingEksportør(this);
                    if (eksportør.Execute())
                    {
                        bestilling.SendtDato = System.DateTime.Today;
                        this.Lagre(lagreSpesifikasjon: false);
                        return true;
                    }
                    else if (!string.IsNullOrEmpty(eksportør.ErrorMessage))
                    {
                        this._errorMessages.Add(eksportør.ErrorMessage);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the same Leverandør checks as SendBestilling but hands the exporter a file name.
        /// Nothing is dated or saved afterwards.
        /// </summary>
        public bool EksporterBestilling(string filnavn)
        {
            if (bestilling.LeverandørNummer != 0)
            {
                if (bestilling.Leverandør == null)
                {
                    bestilling.Leverandør = GetCachedObject<Leverandør>(LeverandørId.Create(bestilling.LeverandørNummer));
                }
                if ((bestilling.Leverandør != null)
                    && (bestilling.Leverandør.KanSendeBestillinger))
                {
                    BestillingEksport.BestillingEksportør eksportør = new BestillingEksport.BestillingEksportør(this, filnavn);
                    if (eksportør.Execute())
                    {
                        return true;
                    }
                    else if (!string.IsNullOrEmpty(eksportør.ErrorMessage))
                    {
                        this._errorMessages.Add(eksportør.ErrorMessage);
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
