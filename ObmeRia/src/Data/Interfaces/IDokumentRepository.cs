/*
 * Task-based contract for Dokument storage. Raw bytes are read and written by document id,
 * document lists are fetched per owner (henvendelse, ordre, kunde, leverandør, jobb or
 * medarbeider), and new documents are saved against one such owner.
 */
using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IDokumentRepository
    {
		/// <summary>
		/// Binary content is fetched apart from the Dokument lists, by document id.
		/// </summary>
		Task<byte[]> GetBinaryDokumentData(int dokumentId);

		/// <summary>
		/// Saves the binary data associated with the document.
		/// </summary>
		/// <returns>True for success.</returns>
		Task<bool> SaveBinaryDokumentData(int documentId, byte[] binaryData);

        // Fetch Document(s) by id from CSWeb
        Task<List<Dokument>> GetDokumentByHenvendelseIdAsync(int henvendelseId);

        Task<List<Dokument>> GetDokumentByOrdreNummerAsync(int ordreNummer);

        Task<List<Dokument>> GetDokumentByKundeNummerAsync(int kundeNummer);

        Task<List<Dokument>> GetDokumentByLeverandorNummerAsync(int leverandorId);

        /// <summary>
        /// A jobb is identified by the pair of order number and jobbNummer string, as in
        /// SaveOrdreDokumentAsync.
        /// </summary>
        Task<List<Dokument>> GetDokumentByJobbNummerAsync(int ordreNummer, string jobbNummer);

        Task<List<Dokument>> GetDokumentByMedarbeiderNummerAsync(int medarbeiderNummer);

        // Save henvendelsesDokument
        Task<Dokument> SaveHenvendelseDokumentAsync(Dokument dokument, int henvendelseNummer);

        // Save ordreDokument
        Task<Dokument> SaveOrdreDokumentAsync(Dokument dokument, int ordreNummer, string jobbNummer);

        // Save kundeDokument
        Task<Dokument> SaveKundeDokumentAsync(Dokument dokument, int kundeNummer);

        // Save LeverandorDokument
        Task<Dokument> SaveLeverandorDokumentAsync(Dokument dokument, int leverandorId);

        // Save medarbeiderDokument
        Task<Dokument> SaveMedarbeiderDokumentAsync(Dokument dokument, int medarbeiderId);

		Task<bool> DeleteDokumentAsync(int id);
    }
}
