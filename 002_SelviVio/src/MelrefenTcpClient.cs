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


        public bool IsDatabaseBackedUpToMelrefen()
        {
			bool backup = false;
			stream.SendMessage(4056);
			if (stream.GetMessage() == 1100)
			{
				backup = true;
			}
			return backup;
        }


        private Version GetServerVersion()
        {
            stream.SendMessage(5010);
            return MelrefenServerVersion.GetVersionFromString(stream.GetString());
        }


        public void Close()
        {
            if (client != null)
            {
                stream.SendMessage(5005);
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


        private void Dispose(bool disposing)
        {
            Close();
            if (!disposed)
            {
                disposed = true;
            }
        }


        public bool Ping()
        {
            stream.SendMessage(5006);
            if (stream.GetMessage() == 1000)
                return true;
            return false;
        }


        public ReadResult Read(ReadCommandCollection readCommands)
        {
            ReadResult result = null;

            stream.SendMessage(5003);

            if (stream.GetMessage() == 1000)
            {
                stream.SendObject(readCommands);
                if (stream.GetMessage() == 1000)
                {
                    if (stream.GetMessage() == 1000)
                        result = stream.GetObject() as ReadResult;
                }
            }
            return result;
        }


		public async Task<ReadResult> ReadAsync(ReadCommandCollection readCommands)
		{
			ReadResult result = null;

			await stream.SendMessageAsync(5003).ConfigureAwait(false);

			if (await stream.GetMessageAsync().ConfigureAwait(false) == 1000)
			{
				await stream.SendObjectAsync(readCommands).ConfigureAwait(false);
				if (await stream.GetMessageAsync().ConfigureAwait(false) == 1000)
				{
					if (await stream.GetMessageAsync().ConfigureAwait(false) == 1000)
						result = await stream.GetObjectAsync().ConfigureAwait(false) as ReadResult;
				}
			}
			return result;
		}


		public TransactionResult Commit(Transaction transaction)
		{
			TransactionResult result = null;

			stream.SendMessage(5004);

			if (stream.GetMessage() == 1000)
			{
				stream.SendObject(transaction);
				if (stream.GetMessage() == 1000)
				{
					if (stream.GetMessage() == 1000)
						result = stream.GetObject() as TransactionResult;
				}
			}
			return result;
		}


		public async Task<TransactionResult> CommitAsync(Transaction transaction)
		{
			TransactionResult result = null;

			await stream.SendMessageAsync(5004).ConfigureAwait(false);

			if (await stream.GetMessageAsync().ConfigureAwait(false) == 1000)
			{
				await stream.SendObjectAsync(transaction).ConfigureAwait(false);
				if (await stream.GetMessageAsync().ConfigureAwait(false) == 1000)
				{
					if (await stream.GetMessageAsync().ConfigureAwait(false) == 1000)
						result = await stream.GetObjectAsync().ConfigureAwait(false) as TransactionResult;
				}
			}
			return result;
		}


		public bool DownloadDocument(Int32 documentId, string localFilename)
		{
			stream.SendMessage(5008);
			if (stream.GetMessage() != 1000)
				return false;
			stream.SendInt32(documentId);
			if (stream.GetMessage() != 1000)
				return false;
			return stream.GetFile(localFilename);
		}


		public async Task<bool> DownloadDocumentAsync(Int32 documentId, string localFilename)
		{
			await stream.SendMessageAsync(5008).ConfigureAwait(false); 
			if (await stream.GetMessageAsync().ConfigureAwait(false) != 1000)
				return false;
			await stream.SendInt32Async(documentId).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != 1000)
				return false;
			return await stream.GetFileAsync(localFilename).ConfigureAwait(false);
		}


		public byte[] DownloadDocument(Int32 documentId)
		{
			stream.SendMessage(5008);
			if (stream.GetMessage() != 1000)
				return null;
			stream.SendInt32(documentId);
			if (stream.GetMessage() != 1000)
				return null;
			return stream.GetFile();
		}


		public async Task<byte[]> DownloadDocumentAsync(Int32 documentId)
		{
			await stream.SendMessageAsync(5008).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != 1000)
				return null;
			await stream.SendInt32Async(documentId).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != 1000)
				return null;
			return await stream.GetFileAsync().ConfigureAwait(false);
		}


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


		public bool UploadDocument(Int32 documentId, string localFilename)
		{
			if (!File.Exists(localFilename))
				return false;
			stream.SendMessage(5009);
			if (stream.GetMessage() != 1000)
				return false;
			stream.SendInt32(documentId);
			if (stream.GetMessage() != 1000)
				return false;
			return stream.SendFile(localFilename, true);
		}


		public async Task<bool> UploadDocumentAsync(Int32 documentId, string localFilename)
		{
			if (!File.Exists(localFilename))
				return false;

			await stream.SendMessageAsync(5009).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != 1000)
				return false;
			await stream.SendInt32Async(documentId).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != 1000)
				return false;
			return await stream.SendFileAsync(localFilename, true).ConfigureAwait(false);
		}


		public bool UploadDocument(Int32 documentId, Byte[] fileData)
		{
			stream.SendMessage(5009);
			if (stream.GetMessage() != 1000)
				return false;
			stream.SendInt32(documentId);
			if (stream.GetMessage() != 1000)
				return false;
			return stream.SendFile(fileData);
		}


		public async Task<bool> UploadDocumentAsync(Int32 documentId, Byte[] fileData)
		{
			await stream.SendMessageAsync(5009).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false) != 1000)
				return false;
			await stream.SendInt32Async(documentId).ConfigureAwait(false);
			if (await stream.GetMessageAsync().ConfigureAwait(false)  != 1000)
				return false;
			return await stream.SendFileAsync(fileData).ConfigureAwait(false);
		}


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


		public ServerCommandResponse ExecuteServerCommand(ServerCommand command)
		{
			if (command == null)
				throw new InvalidOperationException("command kan ikke være null");

			ServerCommandResponse result = null;
			stream.SendMessage(5011);
			if (stream.GetMessage() == 1000)
			{
				stream.SendObject(command);
				if (stream.GetMessage() == 1000)
				{
					if (stream.GetMessage() == 1000)
						result = stream.GetObject() as ServerCommandResponse;
				}
			}
			if (result == null)
				return new ServerCommandResponse(false, "MelrefenTcpClient: kunne ikke utføre kommandoen");
			return result;
		}
	}
}
