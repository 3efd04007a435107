/*
 * The saves' cipher and the game server's request signature. Encrypt turns a text into base64 of
 * AES-256 (CBC, PKCS7) output under a key derived from a pass phrase (PBKDF2, SHA-256, a random salt
 * per text); the salt and the IV are kept in front of the cipher text, so the same text encrypts
 * differently each time. Decrypt reverses it; a text that is not such base64, or was made with another
 * pass phrase, is a CryptographicException (or a FormatException). ComputeHmac signs a request body:
 * the HMAC-SHA1 of the bytes under the given key, as Base64 (the X-Signature header).
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EncryptStringSample
{
    public static class StringCipher
    {
        private const int KeySize = 32;
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int Iterations = 1000;

        public static string Encrypt(string plainText, string passPhrase)
        {
            if (plainText == null)
                throw new ArgumentNullException("plainText");
            var salt = RandomNumberGenerator.GetBytes(SaltSize);
            using (var aes = CreateAes(passPhrase, salt))
            {
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(salt, 0, salt.Length);
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(plainText);
                        crypto.Write(bytes, 0, bytes.Length);
                        crypto.FlushFinalBlock();
                        return Convert.ToBase64String(output.ToArray());
                    }
                }
            }
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            if (cipherText == null)
                throw new ArgumentNullException("cipherText");
            var all = Convert.FromBase64String(cipherText.Trim());
            if (all.Length < SaltSize + IvSize + 16)
                throw new CryptographicException("The text is too short to be an encrypted text.");
            var salt = new byte[SaltSize];
            var iv = new byte[IvSize];
            Buffer.BlockCopy(all, 0, salt, 0, SaltSize);
            Buffer.BlockCopy(all, SaltSize, iv, 0, IvSize);
            using (var aes = CreateAes(passPhrase, salt))
            {
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(all, SaltSize + IvSize, all.Length - SaltSize - IvSize);
                    return new UTF8Encoding(false, true).GetString(plain);
                }
            }
        }

        public static string ComputeHmac(byte[] input, byte[] key)
        {
            using (var hmac = new HMACSHA1(key))
            {
                return Convert.ToBase64String(hmac.ComputeHash(input));
            }
        }

        private static Aes CreateAes(string passPhrase, byte[] salt)
        {
            var key = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(passPhrase ?? ""), salt, Iterations, HashAlgorithmName.SHA256, KeySize);
            var aes = Aes.Create();
            aes.KeySize = KeySize * 8;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key;
            return aes;
        }
    }
}
