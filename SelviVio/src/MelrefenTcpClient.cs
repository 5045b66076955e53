/*
 * Client that speaks a request/reply protocol with the server over one TCP connection wrapped in a
 * MelrefenStream. Each operation sends a StreamMessage command, waits for OK, sends its payload
 * and reads further status messages before any result. Constructors connect and check the server
 * version at once, so a returned instance has passed that check. All calls share the one stream
 * and expect the replies of their own exchange in order, so one exchange must finish before the
 * next starts.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading.Tasks;

namespace SelviVio
{
    public class MelrefenTcpClient : IDisposable, IMelrefenClient
    {

        private MelrefenStream stream;
        private TcpClient client;
        private bool disposed = false;

		public Version ServerVersion { get; private set; }


		public MelrefenTcpClient(String hostname, int port)
        {
            client = new TcpClient();
            client.Connect(hostname, port);
            stream = new MelrefenStream(client.GetStream());
			TestVersion();
        }


        public MelrefenTcpClient(IPEndPoint endpoint)
        {
            client = new TcpClient();
            client.Connect(endpoint);
			stream = new MelrefenStream(client.GetStream());
			TestVersion();
        }


        /// <summary>
        /// The server must be at least as new as the client and have the same major number: client
        /// 3.2 with server 3.5 passes, server 3.1 fails for being older, server 4.0 fails on major.
        /// Close runs before the throw because the constructor fails and the caller never gets an
        /// instance to dispose.
        /// </summary>
        private void TestVersion()
        {
            ServerVersion = GetServerVersion();
			var klientVersion = MelrefenServerVersion.GetVersion();
			if (ServerVersion < klientVersion || ServerVersion.Major != klientVersion.Major)
			{
				Close();
				throw new MelrefenVersionException(ServerVersion, klientVersion);
			}
        }


        /// <summary>
        /// Only a YES reply gives true; any other message gives false.
        /// </summary>
        public bool IsDatabaseBackedUpToMelrefen()
        {
			bool backup = false;
			stream.SendMessage(StreamMessage.IS_BACKED_UP_TO_MELREFEN);
			if (stream.GetMessage() == StreamMessage.YES)
			{
				backup = true;
			}
			return backup;
        }


        /// <summary>
        /// The reply is a string parsed by MelrefenServerVersion.GetVersionFromString.
        /// </summary>
        private Version GetServerVersion()
        {
            stream.SendMessage(StreamMessage.GET_SERVERVERSION);
            return MelrefenServerVersion.GetVersionFromString(stream.GetString());
        }


        /// <summary>
        /// The null check makes Close safe to repeat, e.g. Dispose after an earlier Close.
        /// DISCONNECT goes out before the socket closes so the server sees an orderly end. After
        /// this, stream is null, so further calls on this instance fail.
        /// </summary>
        public void Close()
        {
            if (client != null)
            {
                stream.SendMessage(StreamMessage.DISCONNECT);
                client.Close();
                client = null;
                stream = null;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// The disposing flag is not used; all cleanup goes through Close, which tolerates repeated
        /// calls.
        /// </summary>
        private void Dispose(bool disposing)
        {
            Close();
            if (!disposed)
            {
                disposed = true;
            }
        }


        /// <summary>
        /// True only when the server answers OK.
        /// </summary>
        public bool Ping()
        {
            stream.SendMessage(StreamMessage.PING);
            if (stream.GetMessage() == StreamMessage.OK)
                return true;
            return false;
        }


        /// <summary>
        /// Three OK replies are expected: for the READ command, for the received commands, and
        /// before the result object. Any other reply returns null without reading the rest, and
        /// null also comes back if the object is not a ReadResult.
        /// </summary>
        public ReadResult Read(ReadCommandCollection readCommands)
        {
            ReadResult result = null;

            stream.SendMessage(StreamMessage.READ);

            if (stream.GetMessage() == StreamMessage.OK)
            {
                stream.SendObject(readCommands);
                if (stream.GetMessage() == StreamMessage.OK)
                {
                    if (stream.GetMessage() == StreamMessage.OK)
                        result = stream.GetObject() as ReadResult;
                }
            }
            return result;
        }


		/// <summary>
		/// Same exchange as Read; ConfigureAwait(false) lets each step resume without returning to
		/// the caller's synchronization context.
		/// </summary>
		public async Task<ReadResult> ReadAsync(ReadCommandCollection readCommands)
		{
			ReadResult result = null;

			await stream.SendMessageAsync(StreamMessage.READ).ConfigureAwait(false);

			if (await stream.GetMessageAsync().ConfigureAwait(false) == StreamMessage.OK)
			{
				await stream.SendObjectAsync(readCommands).ConfigureAwait(false);
				if (await stream.GetMessageAsync().ConfigureAwait(false) == StreamMessage.OK)
				{
					if (await stream.GetMessageAsync().ConfigureAwait(false) == StreamMessage.OK)
						result = await stream.GetObjectAsync().ConfigureAwait(false) as ReadResult;
				}
			}
			return result;
		}


		/// <summary>
		/// Same three-OK handshake as Read, with COMMIT and a Transaction as payload.
		/// </summary>
		public TransactionResult Commit(Transaction transaction)
		{
			TransactionResult result = null;

			stream.SendMessage(StreamMessage.COMMIT);

			if (stream.GetMessage() == StreamMessage.OK)
			{
				stream.SendObject(transaction);
				if (stream.GetMessage() == StreamMessage.OK)
				{
					if (stream.GetMessage() == StreamMessage.OK)
						result = stream.GetObject() as TransactionResult;
				}
			}
			return result;
		}


		public async Task<TransactionResult> CommitAsync(Transaction transaction)
		{
			TransactionResult result = null;

			await stream.SendMessageAsync(StreamMessage.COMMIT).ConfigureAwait(false);

			if (await stream.GetMessageAsync().ConfigureAwait(false) == StreamMessage.OK)
			{
				await stream.SendObjectAsync(transaction).ConfigureAwait(false);
				if (await stream.GetMessageAsync().ConfigureAwait(false) == StreamMessage.OK)
				{
					if (await stream.GetMessageAsync().ConfigureAwait(false) == StreamMessage.OK)
						result = await stream.GetObjectAsync().ConfigureAwait(false) as TransactionResult;
				}
			}
			return result;
		}


		/// <summary>
		/// Two OK gates, one for the command and one for the document id, come before GetFile
		/// writes to localFilename; its result is returned.
		/// </summary>
		public bool DownloadDocument(Int32 documentId, string localFilename)
		{
			stream.SendMessage(StreamMessage.DOWNLOAD_DOCUMENT);
			if (stream.GetMessage() != StreamMessage.OK)
				return false;
			stream.SendInt32(documentId);
			if (stream.GetMessage() != StreamMessage.OK)
				return false;
			return stream.GetFile(localFilename);
		}


		public async Task<bool> DownloadDocumentAsync(Int32 documentId, string localFilename)
		{
			await stream.SendMessageAsync(StreamMessage.DOWNLOAD_DOCUMENT).ConfigureAwait(false); 
			if (await stream.GetMessageAsync().ConfigureAwait(false) != StreamMessage.OK)
				return false;
			await stream.SendInt32Async(documentId).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != StreamMessage.OK)
				return false;
			return await stream.GetFileAsync(localFilename).ConfigureAwait(false);
		}


		/// <summary>
		/// Same exchange as the file overload, but returns the content in memory, or null on any
		/// refusal.
		/// </summary>
		public byte[] DownloadDocument(Int32 documentId)
		{
			stream.SendMessage(StreamMessage.DOWNLOAD_DOCUMENT);
			if (stream.GetMessage() != StreamMessage.OK)
				return null;
			stream.SendInt32(documentId);
			if (stream.GetMessage() != StreamMessage.OK)
				return null;
			return stream.GetFile();
		}


		public async Task<byte[]> DownloadDocumentAsync(Int32 documentId)
		{
			await stream.SendMessageAsync(StreamMessage.DOWNLOAD_DOCUMENT).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != StreamMessage.OK)
				return null;
			await stream.SendInt32Async(documentId).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != StreamMessage.OK)
				return null;
			return await stream.GetFileAsync().ConfigureAwait(false);
		}


		/// <summary>
		/// Only ids holding a DokumentId are used; any other id type returns null without
		/// contacting the server.
		/// </summary>
		public byte[] DownloadDocument(MelrefenObjectId documentId)
		{
			DokumentId docId = default(DokumentId);
			if (DokumentId.TryGetValues(documentId, ref docId)) {
				return DownloadDocument(docId.Id);
			}
			return null;
		}


		public async Task<byte[]> DownloadDocumentAsync(MelrefenObjectId documentId)
		{
			DokumentId docId = default(DokumentId);
			if (DokumentId.TryGetValues(documentId, ref docId)){
				return await DownloadDocumentAsync(docId.Id).ConfigureAwait(false);
			}
			return null;
		}


		/// <summary>
		/// The local file is checked before any message is sent, so a missing file never leaves a
		/// half-started exchange on the stream.
		/// </summary>
		public bool UploadDocument(Int32 documentId, string localFilename)
		{
			if (!File.Exists(localFilename))
				return false;
			stream.SendMessage(StreamMessage.UPLOAD_DOCUMENT);
			if (stream.GetMessage() != StreamMessage.OK)
				return false;
			stream.SendInt32(documentId);
			if (stream.GetMessage() != StreamMessage.OK)
				return false;
			return stream.SendFile(localFilename, true);
		}


		public async Task<bool> UploadDocumentAsync(Int32 documentId, string localFilename)
		{
			if (!File.Exists(localFilename))
				return false;

			await stream.SendMessageAsync(StreamMessage.UPLOAD_DOCUMENT).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != StreamMessage.OK)
				return false;
			await stream.SendInt32Async(documentId).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != StreamMessage.OK)
				return false;
			return await stream.SendFileAsync(localFilename, true).ConfigureAwait(false);
		}


		/// <summary>
		/// Same handshake as the file overload, sending the given bytes instead of reading a file.
		/// </summary>
		public bool UploadDocument(Int32 documentId, Byte[] fileData)
		{
			stream.SendMessage(StreamMessage.UPLOAD_DOCUMENT);
			if (stream.GetMessage() != StreamMessage.OK)
				return false;
			stream.SendInt32(documentId);
			if (stream.GetMessage() != StreamMessage.OK)
				return false;
			return stream.SendFile(fileData);
		}


		public async Task<bool> UploadDocumentAsync(Int32 documentId, Byte[] fileData)
		{
			await stream.SendMessageAsync(StreamMessage.UPLOAD_DOCUMENT).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != StreamMessage.OK)
				return false;
			await stream.SendInt32Async(documentId).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false)  != StreamMessage.OK)
				return false;
			return await stream.SendFileAsync(fileData).ConfigureAwait(false);
		}


		/// <summary>
		/// Any id not holding a DokumentId returns false without contacting the server.
		/// </summary>
		public bool UploadDocument(MelrefenObjectId documentId, Byte[] fileData)
		{
			DokumentId docId = default(DokumentId);
			if (DokumentId.TryGetValues(documentId, ref docId) )
			{
				return UploadDocument(docId.Id, fileData);
			}
			return false;
		}


		public async Task<bool> UploadDocumentAsync(MelrefenObjectId documentId, Byte[] fileData)
		{
			DokumentId docId = default(DokumentId);
			if (DokumentId.TryGetValues(documentId, ref docId))
			{
				return await UploadDocumentAsync(docId.Id, fileData).ConfigureAwait(false);
			}
			return false;
		}


		/// <summary>
		/// A null command throws before anything is sent. Unlike Read and Commit, every failed or
		/// non-OK exchange is turned into a failed ServerCommandResponse, so callers never get
		/// null.
		/// </summary>
		public ServerCommandResponse ExecuteServerCommand(ServerCommand command)
		{
			if (command == null)
				throw new InvalidOperationException("command kan ikke være null");

			ServerCommandResponse result = null;
			stream.SendMessage(StreamMessage.EXECUTE_SERVERCOMMAND);
			if (stream.GetMessage() == StreamMessage.OK)
			{
				stream.SendObject(command);
				if (stream.GetMessage() == StreamMessage.OK)
				{
					if (stream.GetMessage() == StreamMessage.OK)
						result = stream.GetObject() as ServerCommandResponse;
				}
			}
			if (result == null)
				return new ServerCommandResponse(false, "MelrefenTcpClient: kunne ikke utføre kommandoen");
			return result;
		}
	}
}
