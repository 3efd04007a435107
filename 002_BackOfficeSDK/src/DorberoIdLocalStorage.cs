/*
 * Holds one in-memory record of the current account, remembered emails with their tokens and a
 * pending code request, and mirrors it into an AES-encrypted JSON file under Unity's persistent
 * data path. The constructor loads that file; when none exists, it moves older PlayerPrefs values
 * into the record and writes a new file. Each setter changes the record and then rewrites the
 * whole file. Adding or removing an email skips the write when nothing changed.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace BackOfficeSDK
{
    class DorberoIdLocalStorage
    {
        /// <summary>
        /// The constructor flag picks one of these two files, which keeps production and test data
        /// apart.
        /// </summary>
        const string PROD_FILE_NAME = "dorbero/dorberoid.data";
        const string TEST_FILE_NAME = "dorbero/dorberoid-test.data";

        readonly string _filePath;
        /// <summary>
        /// Reading needs the same passphrase that wrote the file; otherwise decryption fails and
        /// the load error is logged.
        /// </summary>
        readonly Encryptor _encryptor = new Encryptor("LOCAL_STORAGE_PASSPHRASE");

        DorberoIdLocalData _localData;

        public DorberoIdLocalStorage(bool isProduction)
        {
            _filePath = Path.Combine(Application.persistentDataPath, isProduction ? PROD_FILE_NAME : TEST_FILE_NAME);
            ReadLocalData();
        }

        public void SaveAccount(Account account)
        {
            _localData.account = account.internalAccount;
            WriteLocalData();
        }

        public void RemoveAccount()
        {
            _localData.account = null;
            WriteLocalData();
        }

        public Account GetAccount()
        {
            if (_localData.account != null)
                return new Account(_localData.account, true);
            return null;
        }

        
        public int GetSavedEmailsCount()
        {
            return _localData.savedEmails?.Count ?? 0;
        }

        public string GetSavedEmail(int index)
        {
            // Precondition: 0 <= index < GetSavedEmailsCount(). The list is indexed directly and
            // is null while the count is 0.
            return _localData.savedEmails[index].email;
        }

        public string GetSavedEmailToken(string email)
        {
            // The match is exact and case-sensitive. Returns null when no list exists or the email
            // is absent.
            return _localData.savedEmails?.FirstOrDefault(a => a.email == email)?.token;
        }

        public void AddSavedEmail(string email, string token)
        {
            if (_localData.savedEmails == null)
                _localData.savedEmails = new System.Collections.Generic.List<SavedEmail>();

            // Email acts as a unique key: adding "a@b" with t1 and then with t2 leaves one entry
            // holding t2, and re-adding the same token skips the write.
            var savedEmail = _localData.savedEmails.FirstOrDefault(a => a.email == email);
            if (savedEmail != null)
            {
                if (savedEmail.token != token)
                {
                    savedEmail.token = token;
                    WriteLocalData();
                }
            }
            else
            {
                _localData.savedEmails.Add(new SavedEmail {email = email, token = token});
                WriteLocalData();
            }
        }

        public void RemoveSavedEmail(string email)
        {
            if (_localData.savedEmails != null)
            {
                // RemoveAll reports how many entries it removed, so the file is rewritten only if
                // at least one matched.
                var removeAll = _localData.savedEmails.RemoveAll(a => a.email == email);
                if (removeAll > 0)
                    WriteLocalData();
            }
        }


        public SavedCodeRequest GetCodeRequest()
        {
            return _localData.codeRequest;
        }

        public void SaveCodeRequest(SavedCodeRequest codeRequest)
        {
            _localData.codeRequest = codeRequest;
            WriteLocalData();
        }

        public void RemoveCodeRequest()
        {
            _localData.codeRequest = null;
            WriteLocalData();
        }


        void ReadLocalData()
        {
            if (File.Exists(_filePath))
            {
                try
                {
                    var fileBytes = File.ReadAllBytes(_filePath);
                    var json = _encryptor.Decrypt(fileBytes);
                    DorberoIdDebug.LogDebug("Read Local Data");
                    _localData = JsonConvert.DeserializeObject<DorberoIdLocalData>(json);
                }
                catch (System.Exception exc)
                {
                    // On a read, decrypt or parse error, only a log entry is made, and the file
                    // stays on disk as it was.
                    DorberoIdDebug.LogError(string.Format("Cann't parse DorberoId locald data. {0}", exc.Message));
                }
            }
            else
            {
                // Migration fills the record before the first write so that old PlayerPrefs values
                // reach the new file. The directory is created first because File.WriteAllBytes
                // needs it to exist.
                MigrateFromPlayerPrefs();
                CreateLocalDirectory();
                WriteLocalData();
            }
        }

        private void MigrateFromPlayerPrefs()
        {
            _localData.account = this.ReadAndDeletePlayerPrefs<InternalAccount>("dorbero_id_current_account");
            _localData.savedEmails = this.ReadAndDeletePlayerPrefs<System.Collections.Generic.List<SavedEmail>>
                ("dorbero_id_saved_emails");
            _localData.codeRequest =
                this.ReadAndDeletePlayerPrefs<SavedCodeRequest>("dorbero_id_saved_code_request");
            // Commits the key deletions to disk.
            PlayerPrefs.Save();
        }

        void CreateLocalDirectory()
        {
            var path = Path.GetDirectoryName(_filePath);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        void WriteLocalData()
        {
            var data = JsonConvert.SerializeObject(_localData);
            var encryptedData = _encryptor.Encrypt( data);
            File.WriteAllBytes(_filePath, encryptedData);
        }


        T ReadAndDeletePlayerPrefs<T>(string key)
        {
            var value = ReadPlayerPrefs<T>(key);
            // The key is deleted even when its value failed to parse, so a bad entry is dropped
            // rather than retried.
            PlayerPrefs.DeleteKey(key);
            return value;
        }

        T ReadPlayerPrefs<T>(string key)
        {
            // The null default marks a missing key, which skips parsing and returns default(T).
            var jsonString = PlayerPrefs.GetString(key, null);
            if (jsonString != null)
            {
                try
                {
                    var v = JsonConvert.DeserializeObject<T>(jsonString);
                    return v;
                }
                catch
                {
                    UnityEngine.Debug.LogErrorFormat("Cann't parse value {0}", key);
                }
            }

            return default;
        }
    }
}
