using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    /// <summary>
    /// Checklists, with lookups by id, by date changed, by order and by inquiry, plus images for
    /// checkpoints.
    /// </summary>
    public interface ISjekklisteRepository : IRepository<Sjekkliste>
    {
        /// <summary>
        /// Hent en enkelt sjekkliste på id
        /// </summary>
        /// <param name="id">Sjekklistens id</param>
        Task<Sjekkliste> GetChecklist(Guid id);

        /// <summary>
        /// Returnerer alle sjekklister som er endret etter en gitt dato. Bør brukes med forsiktighet utelukkende på inneværende år (Denne returnerer alt, og vil muligens returnere mer en det som egentlig trengs)
        /// </summary>
        /// <param name="lastUpdated">Dato sjekklistene må være endret etter</param>
        Task<IEnumerable<Sjekkliste>> GetChecklistsAsync(DateTime lastUpdated);

        /// <summary>
        /// Returnerer alle sjekklister som er endret etter en gitt dato. Bør brukes med forsiktighet utelukkende på inneværende år (Denne returnerer alt, og vil muligens returnere mer en det som egentlig trengs)
        /// </summary>
        /// <param name="lastUpdated">Dato sjekklistene må være endret etter</param>
        IEnumerable<Sjekkliste> GetChecklists(DateTime lastUpdated);

        /// <summary>
        /// Henter alle sjekklister koblet til en ordre
        /// </summary>
        /// <param name="orderNumber">Nummer for ordren</param>
        /// <param name="taskNumber">Evt oppgavenumer</param>
        Task<IEnumerable<Sjekkliste>> GetOrderChecklistsAsync(int orderNumber, string taskNumber = null);

        /// <summary>
        /// Henter alle sjekklister koblet til en ordre
        /// </summary>
        /// <param name="orderNumber">Nummer for ordren</param>
        /// <param name="taskNumber">Evt oppgavenumer</param>
        IEnumerable<Sjekkliste> GetOrderChecklists(int orderNumber, string taskNumber = null);
        
        /// <summary>
        /// Henter alle sjekklister med pagination
        /// </summary>
        /// <param name="pageNumber">Valgt sidetall</param>
        /// <param name="pageSize">Antall poster per side</param>
        /// <param name="lastUpdated">Evt dato for sist endring av sjekklister som skal hentes</param>
        Task<IEnumerable<Sjekkliste>> GetChecklistsAsync(int pageNumber, int pageSize, DateTime lastUpdated);

        /// <summary>
        /// Henter alle sjekklister med pagination
        /// </summary>
        /// <param name="pageNumber">Valgt sidetall</param>
        /// <param name="pageSize">Antall poster per side</param>
        /// <param name="lastUpdated">Evt dato for sist endring av sjekklister som skal hentes</param>
        IEnumerable<Sjekkliste> GetChecklists(int pageNumber, int pageSize, DateTime lastUpdated);

        /// <summary>
        /// Henter alle sjekklister koblet til et gitt inquiry
        /// </summary>
        /// <param name="inquiryId">Inquiry id</param>
        Task<IEnumerable<Sjekkliste>> GetInquiryChecklistsAsync(int inquiryId);

        /// <summary>
        /// Delete takes the typed object id, not the Guid used by GetChecklist.
        /// </summary>
        bool DeleteChecklist(MelrefenObjectId<SjekklisteId> id);

        /// <summary>
        /// Async twin of DeleteChecklist; the result tells whether the delete went through.
        /// </summary>
        Task<bool> DeleteChecklistAsync(MelrefenObjectId<SjekklisteId> id);

        /// <summary>
        /// Separate from the inherited SaveAsync; callers should pick one save path for checklists
        /// and use it throughout.
        /// </summary>
        Task<Sjekkliste> SaveChecklistAsync(Sjekkliste checklist);

        /// <summary>
        /// Synchronous twin of SaveChecklistAsync.
        /// </summary>
        Sjekkliste SaveChecklist(Sjekkliste checklist);

        /// <summary>
        /// Henter et bilde fra SkjemaService som er koblet til et sjekklistepunkt
        /// </summary>
        /// <param name="imageId">Punkt sin imageid i SkjemaService</param>
        Task<SjekkpunktBilde> GetCheckpointImageAsync(int imageId);

        /// <summary>
        /// Synchronous twin of GetCheckpointImageAsync; the imageId is the id in SkjemaService.
        /// </summary>
        SjekkpunktBilde GetCheckpointImage(int imageId);

        /// <summary>
        /// Sender lagrer et sjekkpunkt sitt bilde i SkjemaService
        /// </summary>
        /// <param name="image">Bilde som skal lagres</param>
        Task<SjekkpunktBilde> SaveCheckpointImageAsync(SjekkpunktBilde image);

    }
}
