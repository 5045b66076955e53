/*
 * Sets out how the program talks to a Melrefen server: checking the link and the server version,
 * reading through command collections, committing transactions, running server commands, and
 * moving documents in either direction. Reads, commits and document transfers each come in a
 * blocking form and a Task-returning form. Documents are named by an Int32 id, or by a
 * MelrefenObjectId in the byte forms.
 */
using System;
using System.Threading.Tasks;

namespace SelviVio
{
    /// <summary>
    /// Klient mot Melrefen-serveren. MelrefenTcpClient er implementasjonen.
    /// </summary>
    public interface IMelrefenClient
    {
        Version ServerVersion { get; }

        bool Ping();
        void Close();
        bool IsDatabaseBackedUpToMelrefen();

        ReadResult Read(ReadCommandCollection readCommands);
        Task<ReadResult> ReadAsync(ReadCommandCollection readCommands);

        TransactionResult Commit(Transaction transaction);
        Task<TransactionResult> CommitAsync(Transaction transaction);

        ServerCommandResponse ExecuteServerCommand(ServerCommand command);

        /// <summary>
        /// The local-path form returns a success flag, while the byte forms return the content
        /// itself.
        /// </summary>
        bool DownloadDocument(Int32 documentId, string localFilename);
        Task<bool> DownloadDocumentAsync(Int32 documentId, string localFilename);
        byte[] DownloadDocument(Int32 documentId);
        Task<byte[]> DownloadDocumentAsync(Int32 documentId);
        byte[] DownloadDocument(MelrefenObjectId documentId);
        Task<byte[]> DownloadDocumentAsync(MelrefenObjectId documentId);

        bool UploadDocument(Int32 documentId, string localFilename);
        Task<bool> UploadDocumentAsync(Int32 documentId, string localFilename);
        bool UploadDocument(Int32 documentId, Byte[] fileData);
        Task<bool> UploadDocumentAsync(Int32 documentId, Byte[] fileData);
        bool UploadDocument(MelrefenObjectId documentId, Byte[] fileData);
        Task<bool> UploadDocumentAsync(MelrefenObjectId documentId, Byte[] fileData);
    }
}
