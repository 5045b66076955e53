/*
 * Encrypts and decrypts strings with a symmetric algorithm in CBC mode, using AES by default. Each
 * call derives the key from the passphrase built by GetKey and a fresh random salt. The output is
 * the Base64 form of the salt, the ciphertext and the IV, in that order, and Decrypt splits them
 * apart by the fixed salt and IV sizes. The non-generic wrappers return null for null or empty
 * input.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ObmeRia.Helpers.Crypto
{
	public abstract class SymetricEncryption
	{
		private static int _iterations = 2;
		/// <summary>
		/// This is the key length in bits; 256 / 8 gives the 32 key bytes requested from the
		/// derivation.
		/// </summary>
		private static int _keySize = 256;
		private static string _hash = "SHA1";
		/// <summary>
		/// These are the salt and IV lengths in bytes; Decrypt cuts the stored bytes with the same
		/// values, so changing either breaks reading earlier output.
		/// </summary>
		private static int saltSize = 32;
		private static int vectorSize = 16;

		public static string Encrypt(string value)
		{
			string result = null;
			if (!string.IsNullOrEmpty(value))
			{
				result = Encrypt<AesManaged>(value);
			}
			return result;
		}

		public static string Encrypt<T>(string value) where T : SymmetricAlgorithm, new()
		{
			var initialVectorBytes = GetRandomBytes(vectorSize);

			var saltValueBytes = GetRandomBytes(saltSize);

			var plainTextBytes = Encoding.UTF8.GetBytes(value);

			List<byte> cipherTextBytes = new List<byte>();
			// The salt is written first and the IV last; e.g. a 5-byte UTF-8 value pads to one
			// 16-byte AES block, giving 32 + 16 + 16 = 64 bytes, or 88 Base64 characters.
			cipherTextBytes.AddRange(saltValueBytes);

			using (var symmetricAlgorithm = new T())
			{
				var password = new PasswordDeriveBytes(GetKey(), saltValueBytes, _hash, _iterations);
				var keyBytes = password.GetBytes(_keySize / 8);
				symmetricAlgorithm.Mode = CipherMode.CBC;
				using (var encryptor = symmetricAlgorithm.CreateEncryptor(keyBytes, initialVectorBytes))
				{
					using (var memoryStream = new MemoryStream())
					{
						using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
						{
							cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
							// FlushFinalBlock writes the padded last block before the stream's
							// bytes are copied out.
							cryptoStream.FlushFinalBlock();
							cipherTextBytes.AddRange(memoryStream.ToArray());
						}
					}
				}
				symmetricAlgorithm.Clear();
			}

			cipherTextBytes.AddRange(initialVectorBytes);
			return System.Convert.ToBase64String(cipherTextBytes.ToArray());
		}

		public static string Decrypt(string value)
		{
			string result = null;
			if (!string.IsNullOrEmpty(value))
			{
				result = Decrypt<AesManaged>(value);
			}
			return result;
		}

		public static string Decrypt<T>(string value) where T : SymmetricAlgorithm, new()
		{
			// Malformed Base64 throws here, outside the try below, so the caller gets the
			// exception rather than an empty string.
			var cipherTextBytesWithSaltAndIv = System.Convert.FromBase64String(value);

			var saltBytes = cipherTextBytesWithSaltAndIv.Take(saltSize).ToArray();

			// Skips everything except the last 16 bytes, which is where Encrypt appended the IV.
			var ivBytes = cipherTextBytesWithSaltAndIv.Skip(saltSize + (cipherTextBytesWithSaltAndIv.Length - saltSize - vectorSize)).Take(vectorSize).ToArray();

			var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip(saltSize).Take(cipherTextBytesWithSaltAndIv.Length - saltSize - vectorSize).ToArray();

			byte[] plainTextBytes;
			int decryptedByteCount = 0;

			using (var symmetricAlgorithm = new T())
			{
				var password = new PasswordDeriveBytes(GetKey(), saltBytes, _hash, _iterations);

				var keyBytes = password.GetBytes(_keySize / 8);
				symmetricAlgorithm.Mode = CipherMode.CBC;
				try
				{
					using (var decryptor = symmetricAlgorithm.CreateDecryptor(keyBytes, ivBytes))
					{
						using (var memoryStream = new MemoryStream(cipherTextBytes))
						{
							using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
							{
								// The padded ciphertext is never shorter than the plaintext, so
								// its length is enough for the buffer; decryptedByteCount records
								// how many bytes were actually produced.
								plainTextBytes = new byte[cipherTextBytes.Length];
								int bytesRead;
								while ((bytesRead = cryptoStream.Read(plainTextBytes, decryptedByteCount, plainTextBytes.Length - decryptedByteCount)) > 0)
								{
									decryptedByteCount += bytesRead;
								}
							}
						}
					}
				}
				catch (System.Exception)
				{
					// A failed decryption, such as one with a wrong key that gives bad padding,
					// returns an empty string instead of throwing.
					return "";
				}
				symmetricAlgorithm.Clear();
			}
			return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
		}
		private static byte[] GetRandomBytes(int maxLength)
		{
			var randomBytes = new byte[maxLength];
			using (var rng = new RNGCryptoServiceProvider())
			{
				// GetNonZeroBytes ensures that no byte in the salt or IV is zero.
				rng.GetNonZeroBytes(randomBytes);
			}
			return randomBytes;
		}
		private static string GetKey()
		{
			// list with some (random) strings
			var list = new string[] {
					"KEY_PART_00", "KEY_PART_01", "KEY_PART_02", "KEY_PART_03", "KEY_PART_04",
					 "KEY_PART_05", "KEY_PART_06", "KEY_PART_07", "KEY_PART_08", "KEY_PART_09",
					"KEY_PART_10", "KEY_PART_11", "KEY_PART_12", "KEY_PART_13", "KEY_PART_14",
					"KEY_PART_15", "KEY_PART_16", "KEY_PART_17", "KEY_PART_18", "KEY_PART_19"};

			// Joins strings from the array in a fixed order and reverses some of them, so every
			// call yields the same passphrase.
			return list[4] +
					new string(list[2].ToCharArray().Reverse().ToArray()) +
					list[18] +
					list[13] +
					list[7] +
					list[9] +
					new string(list[0].ToCharArray().Reverse().ToArray()) +
					list[15] +
					list[11] +
					list[12] +
					list[19] +
					new string(list[5].ToCharArray().Reverse().ToArray()) +
					list[1] +
					new string(list[8].ToCharArray().Reverse().ToArray()) +
					list[14] +
					list[17];
		}
	}
}
