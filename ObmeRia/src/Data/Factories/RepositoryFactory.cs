/*
 * Static factory that builds every repository over one IClientPool kept in a single static field.
 * Each getter first confirms that a pool is registered, then creates a fresh DataAccess<T> for the
 * record type over that pool and passes it to the matching repository. RegisterPool writes the
 * field; the getters, PoolAvailable, Pool, GetClient and FreeClient all read it. GetClient and
 * FreeClient forward straight to the pool for callers that work with a client directly.
 */
using System;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Factories;
using ObmeRia.Data.Interfaces;
using ObmeRia.Data.Repositories;
using SelviVio;

namespace ObmeRia.Data.Factories {
    /// <summary>
    /// Static entry point for the repositories. RegisterPool must run before any Get…Repository
    /// call, or checkPool throws RepositoryFactoryException.
    /// </summary>
    public static class RepositoryFactory {
        /// <summary>
        /// Locked only in RegisterPool, where it makes concurrent registrations take place one
        /// after another.
        /// </summary>
        private static object syncRoot = new Object ();

        /// <summary>
        /// Volatile, so a pool registered on one thread is seen by threads that read it without
        /// taking syncRoot.
        /// </summary>
        private static volatile IClientPool _pool;

        #region Normal repositories creation using melrefen client pool

        public static IArbeidsTekstRepository GetArbeidstekstRepository () {
            // Throwing here, before anything is built, avoids handing out a repository whose first
            // DataAccess call would hit a null pool.
            checkPool ();
            // Each call builds a new repository and DataAccess. All of them share the single
            // registered pool.
            return new ArbeidsTekstRepository (new DataAccess<ArbeidsTekst> (_pool));
        }

        public static IAltinnConfigRepository GetAltinnConfigRepository () {
            checkPool ();
            return new AltinnConfigRepository (new DataAccess<AltinnConfig> (_pool));
        }

        public static IAvtaleTypeKonfigRepository GetAvtaleTypeKonfigRepository () {
            checkPool ();
            return new AvtaleTypeKonfigRepository (new DataAccess<AvtaleTypeKonfig> (_pool));
        }

        public static IBoligmappaConfigRepository GetBoligmappaConfigRepository () {
            checkPool ();
            return new BoligmappaConfigRepository (new DataAccess<BoligmappaConfig> (_pool));
        }

        public static IServiceSelectorConfigRepository GetServiceSelectorConfigRepository () {
            checkPool ();
            return new ServiceSelectorConfigRepository (new DataAccess<ServiceSelectorConfig> (_pool));
        }

        public static IBrukerRepository GetBrukerRepository () {
            checkPool ();
            return new BrukerRepository (new DataAccess<Bruker> (_pool));
        }

        public static ICredicareConfigRepository GetCredicareConfigRepository () {
            checkPool ();
            return new CredicareConfigRepository (new DataAccess<CredicareConfig> (_pool));
        }

        public static IDokumentRepository GetDokumentRepository () {
            checkPool ();
            return new DokumentRepository (new DataAccess<Dokument> (_pool));
        }

        public static IeFakturaConfigRepository GeteFakturaConfigRepository () {
            checkPool ();
            // The method and the interface keep the lowercase e as written (GeteFaktura,
            // IeFaktura), so callers must use that exact spelling.
            return new eFakturaConfigRepository (new DataAccess<eFakturaConfig> (_pool));
        }

        public static IEksternReferanseRepository GetEksternReferanseRepository () {
            checkPool ();
            return new EksternReferanseRepository (new DataAccess<EksternReferanse> (_pool));
        }

        public static IFylkesskattesjefenConfigRepository GetFylkesskattesjefenConfigRepository () {
            checkPool ();
            return new FylkesskattesjefenConfigRepository (new DataAccess<FylkesskattesjefenConfig> (_pool));
        }

        public static IFagområdeRepository GetFagområdeRepository () {
            checkPool ();
            // The repository name and the record type differ here. The type passed is Fagomr, as
            // written.
            return new FagområdeRepository (new DataAccess<Fagomr> (_pool));
        }

        public static IHenvendelseRepository GetHenvendelseRepository () {
            checkPool ();
            return new HenvendelseRepository (new DataAccess<Henvendelse> (_pool));
        }

        public static IHokasConfigRepository GetHokasConfigRepository () {
            checkPool ();
            return new HokasConfigRepository (new DataAccess<HokasConfig> (_pool));
        }

        public static IInkassoConfigRepository GetInkassoConfigRepository () {
            checkPool ();
            return new InkassoConfigRepository (new DataAccess<InkassoConfig> (_pool));
        }

        public static IIn4moConfigRepository GetIn4moConfigRepository () {
            checkPool ();
            return new In4moConfigRepository (new DataAccess<In4moConfig> (_pool));
        }

        public static IKundeRepository GetKundeRepository () {
            checkPool ();
            return new KundeRepository (new DataAccess<Kunde> (_pool));
        }

        public static IMedarbeiderRepository GetMedarbeiderRepository () {
            checkPool ();
            return new MedarbeiderRepository (new DataAccess<Medarbeider> (_pool));
        }

        public static IMultiscanConfigRepository GetMultiscanConfigRepository () {
            checkPool ();
            return new MultiscanConfigRepository (new DataAccess<MultiscanConfig> (_pool));
        }

        public static INelfoDigitalpennConfigRepository GetNelfoDigitalpennConfigRepository () {
            checkPool ();
            return new NelfoDigitalpennConfigRepository (new DataAccess<NelfoDigitalpennConfig> (_pool));
        }

        public static INotatRepository GetNotatRepository () {
            checkPool ();
            return new NotatRepository (new DataAccess<Notat> (_pool));
        }

        public static IOrdrebekreftelseConfigRepository GetOrdrebekreftelseConfigRepository () {
            checkPool ();
            return new OrdrebekreftelseConfigRepository (new DataAccess<OrdrebekreftelseConfig> (_pool));
        }

        public static IOrdreMetodeRepository GetOrdreMetodeRepository () {
            checkPool ();
            // This repository wraps StdOrdreMetode records and not OrdreMetode.
            return new OrdreMetodeRepository (new DataAccess<StdOrdreMetode> (_pool));
        }

        public static IOrdreRepository GetOrdreRepository () {
            checkPool ();
            return new OrdreRepository (new DataAccess<Ordre> (_pool));
        }

        public static IOrdreTimeregRepository GetOrdreTimeregRepository () {
            checkPool ();
            return new OrdreTimeregRepository (new DataAccess<OrdreTimereg> (_pool));
        }

        public static ISjekklisteRepository GetSjekklisteRepository () {
            checkPool ();
            return new SjekklisteRepository (new DataAccess<Sjekkliste> (_pool));
        }

        public static ISjekklisteMalRepository GetSjekklisteMalRepository () {
            checkPool ();
            return new SjekklisteMalRepository (new DataAccess<SjekklisteMal> (_pool));
        }

        public static ISMSConfigRepository GetSMSConfigRepository () {
            checkPool ();
            return new SMSConfigRepository (new DataAccess<SMSConfig> (_pool));
        }

        public static ISjekklisteConfigRepository GetSjekklistebankConfigRepository () {
            checkPool ();
            // The method, the interface and the record type carry different names. The record type
            // is SkjemabankConfig.
            return new SjekklisteConfigRepository (new DataAccess<SkjemabankConfig> (_pool));
        }

        public static ITimekategoriRepository GetTimekategoriRepository () {
            checkPool ();
            // The record type is TimeKategori with a capital K, unlike the repository and method
            // names.
            return new TimekategoriRepository (new DataAccess<TimeKategori> (_pool));
        }

        public static IWebMaterialregRepository GetWebMaterialregRepository () {
            checkPool ();
            // The record type is WebMaterialReg with a capital R, unlike the repository name.
            return new WebMaterialregRepository (new DataAccess<WebMaterialReg> (_pool));
        }

        public static IWebTimeregRepository GetWebTimeregRepository () {
            checkPool ();
            return new WebTimeregRepository (new DataAccess<WebTimereg> (_pool));
        }

        public static IKontantnotaEventRepository GetKontantnotaEventRepository () {
            checkPool ();
            return new KontantnotaEventRepository(new DataAccess<KontantnotaEvent>(_pool));
        }

        public static IAkkordkodeRepository GetAkkordkodeRepository () {
            checkPool ();
            // This repository is the one getter here that takes two DataAccess objects, one for
            // Akkordkode and one for Akkordkategori records, both over the same pool.
            return new AkkordkodeRepository (new DataAccess<Akkordkode> (_pool), new DataAccess<Akkordkategori> (_pool));
        }

        public static IAnleggRepository GetAnleggRepository () {
            checkPool ();
            return new AnleggRepository (new DataAccess<Anlegg> (_pool));
        }

        public static IAvtaleRepository GetAvtaleRepository () {
            checkPool ();
            return new AvtaleRepository (new DataAccess<Avtale> (_pool));
        }

        public static IBestillingRepository GetBestillingRepository () {
            checkPool ();
            return new BestillingRepository (new DataAccess<Bestilling> (_pool));
        }

        public static IOrdreMaterialregRepository GetOrdreMaterialregRepository () {
            checkPool ();
            // The record type is OrdreMaterialReg with a capital R, unlike the repository name.
            return new OrdreMaterialregRepository (new DataAccess<OrdreMaterialReg> (_pool));
        }

        public static IPakkeRepository GetPakkeRepository () {
            checkPool ();
            return new PakkeRepository (new DataAccess<Pakke> (_pool));
        }

        public static IStdTekstRepository GetStdTekstRepository () {
            checkPool ();
            return new StdTekstRepository (new DataAccess<StdTekst> (_pool));
        }

        public static ITimebankTimeregRepository GetTimebankTimeregRepository () {
            checkPool ();
            return new TimebankTimeregRepository (new DataAccess<TimebankTimereg> (_pool));
        }

        public static ITransportConfigRepository GetTransportConfigRepository () {
            checkPool ();
            // The repository is named for transport, but the record type it reads and saves is
            // KjørebokConfig.
            return new TransportConfigRepository (new DataAccess<KjørebokConfig> (_pool));
        }

        public static IVareRepository GetVareRepository () {
            checkPool ();
            return new VareRepository (new DataAccess<Vare> (_pool));
        }

        /// <summary>
        /// This and the getters below return the generic interface or the concrete class instead of
        /// a dedicated interface, so callers receive those types.
        /// </summary>
        public static IServiceConfigRepository<SmtpConfig> GetSmtpConfigRepository(){
            checkPool();
            return new SmtpConfigRepository(new DataAccess<SmtpConfig>(_pool));
        }

        public static IRepository<PosHardwareConfig> GetPosHardwareConfigRepository(){
            checkPool();
            // Exposed only as IRepository<PosHardwareConfig>, so callers reach just the members of
            // that generic interface.
            return new PosHardwareConfigRepository(new DataAccess<PosHardwareConfig>(_pool));
        }

        public static EditBufferCacheRepository GetEditBufferCacheRepository(){
            checkPool();
            // The record type is EditBufferCacheItem, which differs from the repository's name.
            return new EditBufferCacheRepository(new DataAccess<EditBufferCacheItem>(_pool));
        }

        public static IServiceConfigRepository<AzureDevopsConfig>  GetAzureDevopsConfigRepository(){
            checkPool();
            // Shares the IServiceConfigRepository<T> return shape with the SMTP getter, typed here
            // by AzureDevopsConfig.
            return new AzureDevopsConfigRepository(new DataAccess<AzureDevopsConfig>(_pool));
        }

        public static SolvaliaVareRepository GetSolvaliaVareRepository(){
            checkPool();
            // SolvaliaVare records get their own repository class, separate from the one
            // GetVareRepository builds over Vare.
            return new SolvaliaVareRepository(new DataAccess<SolvaliaVare>(_pool));
        }

        #endregion

        #region Pool mgmt

        /// <summary>
        /// Registering again replaces the pool for repositories created afterwards. Repositories
        /// made earlier keep the pool they were given. The old pool is not disposed here.
        /// </summary>
        public static void RegisterPool (IClientPool pool) {
            // Passing null is accepted and puts the factory back into having no pool, so every
            // later repository getter throws.
            lock (syncRoot) {
                _pool = pool;
            }

        }
        /// <summary>
        /// Lets callers check for a pool first, instead of relying on the exception thrown by
        /// checkPool.
        /// </summary>
        public static bool PoolAvailable () {
            // Reads the field once; if another thread registers or clears a pool right afterwards,
            // the answer no longer holds.
            return _pool != null;
        }

        /// <summary>
        /// Returns the current pool, or null, without the check the repository getters make.
        /// </summary>
        public static IClientPool Pool { get { return _pool; } }

        /// <summary>
        /// Called first in each Get…Repository method; PoolAvailable gives the same test as a bool.
        /// </summary>
        private static void checkPool () {
            if (_pool == null)
                throw new RepositoryFactoryException ("Client pool not available");
        }

        /// <summary>
        /// Unlike the repository getters, this has no checkPool call, so with no pool registered it
        /// fails with a NullReferenceException.
        /// </summary>
        public static IMelrefenClient GetClient () {
            return _pool.GetClient ();
        }

        /// <summary>
        /// Every client taken through GetClient has to be returned here, or the pool keeps it
        /// active for good.
        /// </summary>
        public static void FreeClient (IMelrefenClient client) {
            // Like GetClient, this makes no checkPool call, so with no pool registered it throws
            // NullReferenceException. The client goes to whichever pool is registered at the
            // moment this runs.
            _pool.FreeClient (client);
        }
        #endregion
    }

    #region Exceptions
    /// <summary>
    /// In the code here it is thrown only by checkPool, when no pool has been registered or
    /// RegisterPool was last called with null.
    /// </summary>
    [Serializable]
    public class RepositoryFactoryException : Exception {
        public RepositoryFactoryException () : base () { }
        public RepositoryFactoryException (string message) : base (message) { }
    }
    #endregion
}
