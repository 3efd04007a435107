/*
 * Reversibly scrambles strings by XOR-ing their UTF-8 bytes with a repeating key and wrapping the
 * result in Base64. Decode and Decrypt undo Encode and Encrypt because XOR with the same key
 * restores the original bytes.
 */
using System;
using System.Text;

public static class B64X
{
    public static string Encode(string value)
    {
        return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Key));
    }

    public static string Decode(string value)
    {
        return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Key));
    }

    public static string Encrypt(string value, string key)
    {
        return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Encoding.UTF8.GetBytes(key)));
    }

    public static string Decrypt(string value, string key)
    {
        return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Encoding.UTF8.GetBytes(key)));
    }

    /// <summary>
    /// XORs the bytes in place while cycling through the key, so this one routine both scrambles
    /// and restores.
    /// </summary>
    private static byte[] Encode(byte[] bytes, byte[] key)
    {
        int k = 0;

        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= key[k];
            if (++k == key.Length) k = 0;
        }

        return bytes;
    }

    /// <summary>
    /// The key is regenerated on each process start, so Encode output can be decoded only within
    /// the same run.
    /// </summary>
    public static byte[] Key = Guid.NewGuid().ToByteArray();
}
