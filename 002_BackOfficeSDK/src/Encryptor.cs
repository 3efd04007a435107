/*
 * Turns strings into AES CBC ciphertext and back, using a key derived once from the passphrase in
 * the constructor and a fixed IV shared by both directions. Encrypt and Decrypt each build a fresh
 * AES instance and stream, so one Encryptor serves many calls; the local storage uses it for its
 * data file.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace BackOfficeSDK
{
	/// <summary>
	/// This class can be used to easily encrypt and decrypt data using with password phase.
	/// Usage:
	///   Encryptor encryptor = new Encryptor("password_for_encryption");
	///   byte[] data = encryptor.Encrypt("Data to be encrypted.");
	///   string decryptedData = encryptor.Decrypt(data);
	/// </summary>
	public class Encryptor
	{
		private const int KEY_SIZE = 256;

		private readonly byte[] _keyBytes;
		private readonly byte[] _initVectorBytes;

		public Encryptor(string passPhrase)
		{
			var initVector = "2ID2DKuxZEOiLjd1";
			// The IV must encode to 16 bytes, the AES block size.
			_initVectorBytes = Encoding.UTF8.GetBytes(initVector);

			PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null, "SHA1", 100);
			// 256 / 8 gives 32 key bytes, which selects AES-256.
			_keyBytes = password.GetBytes(KEY_SIZE / 8);
		}

		public byte[] Encrypt(string plainText)
		{
			byte[] cipherTextBytes;

			using AesManaged symmetricKey = new AesManaged();
			symmetricKey.Mode = CipherMode.CBC;

			byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

			using ICryptoTransform encryptor = symmetricKey.CreateEncryptor(_keyBytes, _initVectorBytes);
			using MemoryStream memoryStream = new MemoryStream();
			using CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

			cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
			// Writes the padded final block; without this call, the last block would be missing.
			// With the default PKCS7 padding, a 20-byte input gives 32 bytes and an empty one
			// gives 16.
			cryptoStream.FlushFinalBlock();

			cipherTextBytes = memoryStream.ToArray();
			symmetricKey.Clear();

			return cipherTextBytes;
		}

		public string Decrypt(byte[] encryptedBytes)
		{
			byte[] plainTextBytes;
			int byteCount;

			using AesManaged symmetricKey = new AesManaged();
			symmetricKey.Mode = CipherMode.CBC;

			using ICryptoTransform decryptor = symmetricKey.CreateDecryptor(_keyBytes, _initVectorBytes);
			using MemoryStream memoryStream = new MemoryStream(encryptedBytes);
			using CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

			// Ciphertext is never shorter than its plaintext, so this buffer always fits.
			// ReadAtLeast returns the real count after padding removal, for example 20 for the
			// 32-byte case above.
			plainTextBytes = new byte[encryptedBytes.Length];
			byteCount = cryptoStream.ReadAtLeast(plainTextBytes, plainTextBytes.Length, false);
			symmetricKey.Clear();

			return Encoding.UTF8.GetString(plainTextBytes, 0, byteCount);
		}
	}
}
