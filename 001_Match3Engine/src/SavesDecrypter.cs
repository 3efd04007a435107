/*
 * Reads data.json from the persistent data folder as UTF-8, decrypts it with StringCipher and
 * writes the result to out.json next to it. If data.json is absent, nothing happens.
 */
using System.IO;
using EncryptStringSample;
using UnityEngine;

public class SavesDecrypter
{
    public void Decrypt()
    {
        if (File.Exists(Application.persistentDataPath + "/data.json"))
        {
            string text = System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(Application.persistentDataPath + "/data.json"));
            text = EncryptStringSample.StringCipher.Decrypt(text, "SAVES_ENCRYPTION_KEY");
            File.WriteAllText(Application.persistentDataPath + "/out.json", text);
        }
    }
}
