/*
 * Encrypts the SDK's local files with AES (CBC, PKCS7) under a key of 16, 24 or 32 characters. Each
 * encryption draws a new IV, which leads the encrypted bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BackOfficeSDK
{
    internal class AesEncryptor
    {
        private readonly byte[] _key;

        public AesEncryptor(string key)
        {
            _key = Encoding.UTF8.GetBytes(key);
        }

        public byte[] Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = _key;
                // Aes.Create fills IV with random bytes, so each call to Encrypt gets a new one
                // without asking for it.
                byte[] iv = aes.IV;
                byte[] cipherBytes = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), iv);
                // The output is the 16-byte IV followed by the ciphertext. For example, 20 bytes
                // of text are padded to 32 by PKCS7, which gives 48 bytes in all.
                byte[] result = new byte[iv.Length + cipherBytes.Length];
                Buffer.BlockCopy(iv, 0, result, 0, iv.Length);
                Buffer.BlockCopy(cipherBytes, 0, result, iv.Length, cipherBytes.Length);
                return result;
            }
        }

        public string Decrypt(byte[] encryptedData)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = _key;
                // BlockSize is 128 bits, so the first 16 bytes are read back as the IV.
                int ivLength = aes.BlockSize / 8;
                if (encryptedData.Length < ivLength)
                    throw new CryptographicException("The encrypted data is shorter than its IV");

                byte[] iv = new byte[ivLength];
                Buffer.BlockCopy(encryptedData, 0, iv, 0, ivLength);
                // A wrong key or changed bytes usually fail the PKCS7 padding check and throw a
                // CryptographicException.
                byte[] plainBytes = aes.DecryptCbc(new ReadOnlySpan<byte>(encryptedData, ivLength, encryptedData.Length - ivLength), iv);
                return Encoding.UTF8.GetString(plainBytes);
            }
        }
    }
}
