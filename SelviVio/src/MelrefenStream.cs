/*
 * Sends values over one wrapped stream using a length-prefixed format. Each 32-bit integer is
 * written big-endian, and strings, files and serialized objects go as a 4-byte length followed by
 * that many bytes. Integer messages from StreamMessage mark what follows, and file receivers
 * answer with OK or ERROR_READFILE, so the two sides must call matching methods in the same order.
 * Objects are serialized with BinaryFormatter, but a ReadResult with more than BigReadResult_Limit
 * items is split into per-command headers and object chunks and rebuilt on the receiving side.
 * Most methods have an async twin with the same framing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Threading.Tasks;

namespace SelviVio
{
	public class MelrefenStream
	{

		/// <summary>
		/// The single stream this class both reads from and writes to; it is neither opened nor
		/// disposed here.
		/// </summary>
		Stream _stream;

		public MelrefenStream(Stream stream)
		{
			_stream = stream;
		}

		/// <summary>
		/// Read may return fewer bytes than asked, so it loops until 4 bytes arrive. The bytes are
		/// reversed on little-endian hosts so the wire order is big-endian, e.g. 00 00 03 E8
		/// becomes 1000. If the stream ends first, the result is 0, the same value as a zero that
		/// was actually sent.
		/// </summary>
		public int GetInt32()
		{
			var bytes = new byte[4];
			int got = 0, n;
			while (got < 4 && (n = _stream.Read(bytes, got, 4 - got)) > 0)
				got += n;
			if (got == 4)
			{
				if (BitConverter.IsLittleEndian) 
					Array.Reverse(bytes);				
				return BitConverter.ToInt32(bytes, 0);
			}
			return 0;
		}

		public async Task<int> GetInt32Async()
		{
			var buf = new byte[4];
			int got = 0, n;
			while (got < 4 && (n = await _stream.ReadAsync(buf, got, 4 - got).ConfigureAwait(false)) > 0)
				got += n;
			if (got == 4)
			{
				if (BitConverter.IsLittleEndian)
					Array.Reverse(buf);

				return BitConverter.ToInt32(buf, 0);
			}
			return 0;
		}

		/// <summary>
		/// Writes to the given stream rather than _stream, which lets SendObject build a message in
		/// another buffer. On a little-endian host 1000 gives E8 03 00 00 from GetBytes, reversed
		/// to 00 00 03 E8.
		/// </summary>
		public void SendInt32(int i, Stream outputStream)
		{
			byte[] bytes = BitConverter.GetBytes(i);
			if (BitConverter.IsLittleEndian) 
				Array.Reverse(bytes);
			
			outputStream.Write(bytes, 0, 4);
		}

		public void SendInt32(int i)
		{
			SendInt32(i, _stream);
		}

		public async Task SendInt32Async(int i)
		{
			byte[] bytes = BitConverter.GetBytes(i);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			await _stream.WriteAsync(bytes, 0, 4).ConfigureAwait(false);
		}


		/// <summary>
		/// A length of 0 or less returns null, so an empty string sent by SendString arrives as
		/// null. If the stream ends early, only the bytes received are decoded.
		/// </summary>
		public string GetString()
		{
			int len = GetInt32();
			if (len > 0)
			{
				var bytes = new byte[len];
				int got = 0, n;
				while (got < len && (n = _stream.Read(bytes, got, len - got)) > 0)
					got += n;
				return Encoding.UTF8.GetString(bytes, 0, got);
			}
			return null;
		}

		public async Task<string> GetStringAsync()
		{
			var len = await GetInt32Async().ConfigureAwait(false);
			if (len > 0)
			{
				var bytes = new byte[len];
				int got = 0, n;
				while (got < len && (n = await _stream.ReadAsync(bytes, got, len - got).ConfigureAwait(false)) > 0)
					got += n;
				return Encoding.UTF8.GetString(bytes, 0, got);
			}
			return null;
		}


		/// <summary>
		/// Null and empty are both sent as length 0. The prefix counts UTF-8 bytes, not characters,
		/// so "æ" is sent with length 2.
		/// </summary>
		public void SendString(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				SendInt32(0);
				return;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			SendInt32(bytes.Length);
			_stream.Write(bytes, 0, bytes.Length);
		}


		public async Task SendStringAsync(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				await SendInt32Async(0).ConfigureAwait(false);
			}
			else
			{
				byte[] bytes = Encoding.UTF8.GetBytes(s);
				await SendInt32Async(bytes.Length).ConfigureAwait(false);
				await _stream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
			}
		}


		/// <summary>
		/// BigReadResult_Limit is the ReadResult count above which SendObject switches to chunked
		/// sending. BigReadResult_ChunkSize caps how many objects go into one chunk.
		/// </summary>
		private const bool EnableBigReadResult = true;
		private const int BigReadResult_Limit = 2000;
		private const int BigReadResult_ChunkSize = 1000;

		/// <summary>
		/// Creates or overwrites the file and copies incoming data into it in 512-byte blocks. OK
		/// is sent back only once at least size bytes have arrived. A size of 0 or less sends
		/// ERROR_READFILE and returns false without creating the file.
		/// </summary>
		public bool GetFile(string filename)
		{
			var success = false;
			int size = GetInt32();
			if (size > 0)
			{
				using (var file = new FileStream(filename, FileMode.Create))
				{
					int numRead = 0;
					while (numRead < size)
					{
						var bytes = new byte[512];
						int n = _stream.Read(bytes, 0, 512);
						if (n <= 0)
							break;
						file.Write(bytes, 0, n);
						numRead += n;
					}
					if (numRead >= size)
					{
						SendMessage(StreamMessage.OK);
						success = true;
					}
				}
			}
			if (!success)
				SendMessage(StreamMessage.ERROR_READFILE);
			return success;
		}


		public async Task<bool> GetFileAsync(string filename)
		{
			var success = false;
			int size = await GetInt32Async().ConfigureAwait(false); 
			if (size > 0)
			{
				using (var file = new FileStream(filename, FileMode.Create))
				{
					int numRead = 0;
					while (numRead < size)
					{
						var bytes = new byte[512];
						int n = await _stream.ReadAsync(bytes, 0, 512).ConfigureAwait(false);
						if (n <= 0)
							break;
						await file.WriteAsync(bytes, 0, n).ConfigureAwait(false);
						numRead += n;
					}
					if (numRead >= size)
					{
						await SendMessageAsync(StreamMessage.OK).ConfigureAwait(false);
						success = true;
					}
				}
			}
			if (!success)
				SendMessage(StreamMessage.ERROR_READFILE);
			return success;
		}


		/// <summary>
		/// Reads into a buffer of exactly size bytes, so no read asks for more than the announced
		/// length. On a zero size or an early end of stream it sends ERROR_READFILE and returns
		/// null.
		/// </summary>
		public byte[] GetFile()
		{
			bool success = false;
			byte[] bytes = null;
			int size = GetInt32();
			if (size > 0)
			{
				bytes = new byte[size];
				int antallLest = 0;
				while (antallLest < size)
				{
					int n = _stream.Read(bytes, antallLest, size - antallLest);
					if (n == 0)
						break;
					antallLest += n;
				}
				if (antallLest >= size)
				{
					SendMessage(StreamMessage.OK);
					success = true;
				}
			}

			if (!success)
			{
				SendMessage(StreamMessage.ERROR_READFILE);
				return null;
			}
			return bytes;
		}


		public async Task<byte[]> GetFileAsync()
		{
			bool success = false;
			byte[] bytes = null;
			int size = await GetInt32Async().ConfigureAwait(false); 
			if (size > 0)
			{
				bytes = new byte[size];
				int antallLest = 0;
				while (antallLest < size)
				{
					var n = await _stream.ReadAsync(bytes, antallLest, size - antallLest).ConfigureAwait(false);
					if (n == 0)
						break;
					antallLest += n;
				}
				if (antallLest >= size)
				{
					await SendMessageAsync(StreamMessage.OK).ConfigureAwait(false);
					success = true;
				}
			}

			if (!success)
			{
				await SendMessageAsync(StreamMessage.ERROR_READFILE).ConfigureAwait(false);
				return null;
			}
			return bytes;
		}	



		/// <summary>
		/// A missing file returns false before anything is written. The length is cast to int, so
		/// sizes must fit in that range. With waitForConfirmation the result depends only on the
		/// peer's reply. An empty file is sent as length 0, which GetFile answers with
		/// ERROR_READFILE, so a confirmed send of an empty file returns false.
		/// </summary>
		public bool SendFile(string filename, bool waitForConfirmation)
		{
			if (!File.Exists(filename))
				return false;
			FileInfo fi = new FileInfo(filename);
			int fileSize = (int)fi.Length;
			SendInt32(fileSize);
			int numWritten = 0;
			if (fileSize > 0)
			{
				using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
				{
					byte[] bytes = new byte[1024];
					int antall;
					while ((antall = file.Read(bytes, 0, 1024)) > 0)
					{
						_stream.Write(bytes, 0, antall);
						numWritten += antall;
					}
				}
			}
			if (waitForConfirmation)
			{
				if (GetMessage() == StreamMessage.OK)//mottakeren sender 1000 når vedkommende er klar.
					return true;
				else
					return false;
			}
			else
			{
				return numWritten == fileSize;
			}
		}


		/// <summary>
		/// Unlike SendFile, the file is opened even when empty, and the loop ends only after a read
		/// returns 0, issuing one final zero-length write.
		/// </summary>
		public async Task<bool> SendFileAsync(string filename, bool waitForConfirmation)
		{
			if (!File.Exists(filename))
				return false;
			FileInfo fi = new FileInfo(filename);
			int fileSize = (int)fi.Length;
			
			await SendInt32Async(fileSize).ConfigureAwait(false);

			int numWritten = 0;
			using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				int numRead = 1;
				while (numRead > 0)
				{
					var bytes = new byte[1024];
					numRead = await file.ReadAsync(bytes, 0, 1024).ConfigureAwait(false);
					await _stream.WriteAsync(bytes, 0, numRead).ConfigureAwait(false);
					numWritten += numRead;
				}
			}
			if (waitForConfirmation)
			{
				if (await GetMessageAsync().ConfigureAwait(false) == StreamMessage.OK)//mottakeren sender 1000 når vedkommende er klar.
					return true;
				else
					return false;
			}
			else
			{
				return numWritten == fileSize;
			}
		}


		/// <summary>
		/// Always waits for the reply. Null or an empty array is sent as length 0, which GetFile
		/// answers with ERROR_READFILE, so this returns false.
		/// </summary>
		public bool SendFile(byte[] fileData)
		{
			SendInt32(fileData == null ? 0 : fileData.Length);
			if (fileData != null)
				_stream.Write(fileData, 0, fileData.Length);
			if (GetMessage() == StreamMessage.OK)
				return true;
			else
				return false;
		}

		public async Task<bool> SendFileAsync(byte[] fileData)
		{
			await SendInt32Async(fileData == null ? 0 : fileData.Length).ConfigureAwait(false);
			if (fileData != null)
				await _stream.WriteAsync(fileData, 0, fileData.Length).ConfigureAwait(false);
			if (await GetMessageAsync().ConfigureAwait(false) == StreamMessage.OK)
				return true;
			else
				return false;
		}


		/// <summary>
		/// Expects only the length prefix; GetObject reads the message marker first. Unlike
		/// GetString, an early end of stream throws EndOfStreamException. The MelrefenTypeBinder
		/// set as Binder decides how type names in the data are resolved.
		/// </summary>
		public object GetNormalObject()
		{
			int size = GetInt32();
			var bytes = new byte[size];
			int numRead = 0;
			while (numRead < size)
			{
				int n = _stream.Read(bytes, numRead, size - numRead);
				if (n <= 0)
					throw new EndOfStreamException();
				numRead += n;
			}
			var ms = new MemoryStream(bytes);
			var brf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new MelrefenTypeBinder() };
			return brf.Deserialize(ms);
		}


		/// <summary>
		/// Reads the marker that SendObject writes first. BIG_READRESULT leads to chunk reassembly;
		/// any other value is treated as the header of a normal object.
		/// </summary>
		public object GetObject()
		{
			if (GetMessage() == StreamMessage.BIG_READRESULT)
				return GetBigReadResult();
			else
				return GetNormalObject();
		}


		private async Task<object> GetNormalObjectAsync()
		{
			var len = await GetInt32Async();
			var bytes = new Byte[len];
			var numRead = 0;
			while (numRead < len)
			{
				var x = numRead;
				var n = await _stream.ReadAsync(bytes, numRead, len -numRead).ConfigureAwait(false);
				if (n <= 0)
					throw new EndOfStreamException();
				numRead = x + n;
			}
			var ms = new MemoryStream(bytes);
			var brf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new MelrefenTypeBinder() };
			return brf.Deserialize(ms);
		}


		public async Task<object> GetObjectAsync()
		{
			if (await GetMessageAsync() == StreamMessage.BIG_READRESULT)
				return GetBigReadResult();
			else
				return await GetNormalObjectAsync();
		}


		/// <summary>
		/// Produces raw BinaryFormatter bytes with no length prefix. It pairs with
		/// DeserializeObject, which, unlike GetNormalObject, sets no custom Binder.
		/// </summary>
		public static byte[] SerializeObject(Object o)
		{
		    var brf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		    var ms = new MemoryStream();
			brf.Serialize(ms,o);
			int size = (int)ms.Length;
			var bytes = new byte[size];
			ms.Position = 0;
			ms.Read(bytes,0,size);
			return bytes;
		}


		public static object DeserializeObject(Byte[] bytes)
		{
			var ms = new MemoryStream(bytes);
			var brf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			return brf.Deserialize(ms);
		}


		private void SendNormalObject(object obj)
		{
			SendNormalObject(obj, _stream);
		}


		/// <summary>
		/// Writes the length prefix and serialized bytes to outputStream but no message marker;
		/// callers add that.
		/// </summary>
		private void SendNormalObject(object obj, Stream outputStream)
		{
		    var brf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		    var ms = new MemoryStream();
			brf.Serialize(ms,obj);
			int size = (int)ms.Length;
			var bytes = new byte[size];
			ms.Position = 0;
			ms.Read(bytes,0,size);
			SendInt32(size, outputStream);
			outputStream.Write(bytes,0,size);
		}


		public void SendObject(Object obj)
		{
			SendObject(obj, _stream);
		}


		/// <summary>
		/// Copies the whole buffer from its start into _stream and then empties it, so the buffer
		/// can be reused. The source must support seeking and SetLength.
		/// </summary>
		public void Send(Stream stream)
		{
			if (stream == _stream)
				throw new ArgumentException("Kan ikke benytte den underliggende stream'en som kilde");
			stream.Position = 0;
			stream.CopyTo(_stream);
			stream.SetLength(0);
		}


		/// <summary>
		/// The marker always goes first. For a big ReadResult written to a separate buffer, Send
		/// moves the buffered marker into _stream before SendBigReadResult writes the chunks
		/// straight to _stream, which keeps the marker ahead of the chunks. A normal object stays
		/// in outputStream along with its marker.
		/// </summary>
		public void SendObject(object obj, Stream outputStream)
		{
			if (IsBigReadResult(obj))
			{
				SendMessage(StreamMessage.BIG_READRESULT, outputStream);
				if (outputStream != _stream)
				{
					Send(outputStream);
				}
				SendBigReadResult((ReadResult)obj);
			}
			else
			{
				SendMessage(StreamMessage.NORMAL_OBJECT, outputStream);
				SendNormalObject(obj, outputStream);
			}
		}


		/// <summary>
		/// Always sends the NORMAL_OBJECT marker, so even a large ReadResult travels as a single
		/// object and GetObjectAsync takes the normal path.
		/// </summary>
		public async Task SendObjectAsync(Object obj)
		{
			SendMessage(StreamMessage.NORMAL_OBJECT);
			var brf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			var ms = new MemoryStream();
			brf.Serialize(ms,obj);
			int len = (int)ms.Length;
			var bytes = new byte[len];
			ms.Position = 0;
			ms.Read(bytes, 0, len);
			await SendInt32Async(len).ConfigureAwait(false);
			await _stream.WriteAsync(bytes, 0, len).ConfigureAwait(false);
		}


		/// <summary>
		/// Messages are plain Int32 values read with the same framing as GetInt32.
		/// </summary>
		public int GetMessage()
		{
			return GetInt32();
		}


		public async Task<int> GetMessageAsync()
		{
			return await GetInt32Async().ConfigureAwait(false);
		}
		

		public void SendMessage(int msg)
		{
			SendInt32(msg, _stream);
		}


		public void SendMessage(int msg, Stream outputStream)
		{
			SendInt32(msg, outputStream);
		}


		public async Task SendMessageAsync(int msg)
		{
			await SendInt32Async(msg).ConfigureAwait(false);
		}


		/// <summary>
		/// Only a ReadResult whose Count is above the limit counts as big: with a limit of 2000,
		/// Count 2001 is big and 2000 is not.
		/// </summary>
		private bool IsBigReadResult(object o)
		{
			if (o is ReadResult && ((ReadResult)o).Count > BigReadResult_Limit)
			{
				return true;
			}
			return false;
		}


		/// <summary>
		/// Layout for each command result: BEGIN_READCOMMANDRESULT, a ReadCommandResult constructed
		/// from it, then NEXT_RESULTCHUNK plus a list of up to 1000 objects, repeated, then
		/// END_READCOMMANDRESULT. END_BIG_READRESULT closes the whole result. For example, 2500
		/// objects go as chunks of 1000, 1000 and 500.
		/// </summary>
		private void SendBigReadResult(ReadResult readResult)
		{
			foreach (var rr in readResult.Results)
			{
				SendMessage(StreamMessage.BEGIN_READCOMMANDRESULT);
				var rc = new ReadCommandResult(rr);
				SendNormalObject(rc);

				List<MelrefenObject> objs = new List<MelrefenObject>();
				foreach (MelrefenObject obj in rr)
				{
					objs.Add(obj);
					if (objs.Count >= BigReadResult_ChunkSize)
					{
						SendMessage(StreamMessage.NEXT_RESULTCHUNK);
						SendNormalObject(objs);
						objs.Clear();
					}
				}
				if (objs.Count > 0)
				{
					SendMessage(StreamMessage.NEXT_RESULTCHUNK);
					SendNormalObject(objs);
				}
				SendMessage(StreamMessage.END_READCOMMANDRESULT);

			}
			SendMessage(StreamMessage.END_BIG_READRESULT);
		}


		/// <summary>
		/// The outer loop runs while headers begin with BEGIN_READCOMMANDRESULT and stops on
		/// END_BIG_READRESULT. The inner loop adds chunks until a marker other than
		/// NEXT_RESULTCHUNK arrives, which consumes END_READCOMMANDRESULT.
		/// </summary>
		private object GetBigReadResult()
		{
			ReadResult result = new ReadResult();
			while (GetMessage() == StreamMessage.BEGIN_READCOMMANDRESULT)
			{
				var rr = GetNormalObject() as ReadCommandResult;

				while (GetMessage() == StreamMessage.NEXT_RESULTCHUNK)
				{
					var obs = GetNormalObject() as List<MelrefenObject>;
					rr.Add(obs);
				}
				result.Add(rr);
			}
			return result;
		}


		/// <summary>
		/// Reads the same layout as GetBigReadResult using async reads.
		/// </summary>
		private async Task<object> GetBigReadResultAsync()
		{
			ReadResult result = new ReadResult();
			while (await GetMessageAsync() == StreamMessage.BEGIN_READCOMMANDRESULT)
			{
				var obj = await GetNormalObjectAsync();
				var rr = obj as ReadCommandResult;

				while (await GetMessageAsync() == StreamMessage.NEXT_RESULTCHUNK)
				{
					var objs = await GetNormalObjectAsync() as List<MelrefenObject>;
					rr.Add(objs);
				}
				result.Add(rr);
			}
			return result;
		}

	}
}
