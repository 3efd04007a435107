/*
 * The saves on this device: data.json in Application.persistentDataPath, the save's JSON encrypted
 * with StringCipher under the saves' key (a file of plain JSON, as a developer may leave there, is
 * read too). GetLocalSaves reads the file once and keeps what it read; when there is none, or it
 * can't be read (the unreadable file is then kept aside as data.json.bad), it keeps a new player's
 * save instead (IsNewSave tells which), written at the next Save. Save writes the save
 * whole (through a temporary file, so a write cut short leaves the old save). The iOS keychain copy of
 * the player's ids does not exist on this platform: ClearKeyChain has nothing to clear.
 */
using System;
using System.IO;
using EncryptStringSample;
using UnityEngine;

public class LocalStorage
{
    public const string SavesFileName = "data.json";
    public const string EncryptionKey = "SAVES_ENCRYPTION_KEY";

    private SavesData _saves;

    public static string SavesPath
    {
        get { return Path.Combine(Application.persistentDataPath, SavesFileName); }
    }

    // Whether the save that GetLocalSaves gives was made new, nothing having been read.
    public bool IsNewSave { get; private set; }

    public SavesData GetLocalSaves()
    {
        if (_saves == null)
        {
            _saves = Load();
            IsNewSave = _saves == null;
            if (IsNewSave)
                _saves = SavesData.CreateNew();
        }
        return _saves;
    }

    public void Save(SavesData data)
    {
        var text = StringCipher.Encrypt(SavesSerialization.Write(data), EncryptionKey);
        var path = SavesPath;
        var temp = path + ".tmp";
        File.WriteAllText(temp, text);
        if (File.Exists(path))
            File.Replace(temp, path, null);
        else
            File.Move(temp, path);
        _saves = data;
    }

    // Forgets what was read, so that the next GetLocalSaves reads the file again.
    public void Reset()
    {
        _saves = null;
        IsNewSave = false;
    }

    public void Delete()
    {
        if (File.Exists(SavesPath))
            File.Delete(SavesPath);
        Reset();
    }

    public void ClearKeyChain()
    {
    }

    // The save in the file's text: JSON, or JSON encrypted with the saves' key.
    public static SavesData Parse(string text)
    {
        text = (text ?? string.Empty).Trim().TrimStart('\uFEFF');
        if (!text.StartsWith("{"))
        {
            try
            {
                text = StringCipher.Decrypt(text, EncryptionKey);
            }
            catch (Exception e)
            {
                throw new SavesFormatException("The save can't be decrypted: " + e.Message, e);
            }
        }
        return SavesSerialization.Read(text);
    }

    private static SavesData Load()
    {
        var path = SavesPath;
        if (!File.Exists(path))
            return null;
        try
        {
            return Parse(File.ReadAllText(path));
        }
        catch (SavesFormatException e)
        {
            Debug.LogError("Saves: " + path + " can't be read (" + e.Message + "); it is kept as " + SavesFileName + ".bad");
            File.Copy(path, path + ".bad", true);
            File.Delete(path);
            return null;
        }
    }
}
