/*
 * The keeper of the player's save (MonoSingleton<StorageController>): at its start it reads the save
 * on this device (LocalStorage: data.json in Application.persistentDataPath, encrypted) or, for a new
 * player, makes a new one (SavesData.CreateNew: a new progress, the first scene GardenScene), and
 * keeps it alive across scenes. The game reads and changes the save through it: SavesData, Progress
 * (coins, stars, hearts, level), the boosters (SavesData.GetBoosterCount and the others), and the
 * purchase, daily bonus, ads, daily challenges' and invitations' histories. SaveAll writes the save
 * to the device at once (a write is a few milliseconds, and the app may be closed at any moment), so
 * `force`, `immediately` and `syncWithServer` change nothing (the conflict resolver takes the save to
 * the game server). When the app is paused or quits, the events' state goes into the save
 * and the whole save is written (also what changed in it since the last SaveAll, and a failed write).
 */
using System;
using UnityEngine;
using WSocket;

namespace Assets.Scripts.Core
{
    public partial class StorageController : MonoSingleton<StorageController>
    {
        public SavesData SavesData { get; private set; }

        // Whether this start made a new save (nothing was saved on this device before).
        public bool IsNewPlayer { get; private set; }

        public ProgressData Progress
        {
            get { return SavesData == null ? null : SavesData.Progress; }
        }

        public IAPHistory IAPHistory
        {
            get { return SavesData == null ? null : SavesData.IAPH; }
        }

        public DailyBonusBlock DailyBonus
        {
            get { return SavesData == null ? null : SavesData.DB; }
        }

        public AdsHistory AdsHistory
        {
            get { return SavesData == null ? null : SavesData.ADH; }
        }

        private static LocalStorage LocalStorage
        {
            get { return GlobalStorageController.Instance.LocalStorage; }
        }

        protected override void Init()
        {
            base.Init();
            DontDestroyOnLoad(gameObject);
            Load();
        }

        // Reads the save on this device, or makes a new one.
        public void Load()
        {
            LocalStorage.Reset();
            SavesData = LocalStorage.GetLocalSaves();
            IsNewPlayer = LocalStorage.IsNewSave;
            if (IsNewPlayer)
                Debug.Log("Saves: a new player");
            else
                Debug.Log(string.Format("Saves: loaded, level {0}, {1} coins", Progress.Match3Level, Progress.Coins));
        }

        // Takes another save as the player's (as the game server sends it) and writes it.
        public void SetSavesData(SavesData saves)
        {
            if (saves == null)
                throw new ArgumentNullException("saves");
            saves.ApplyData();
            SavesData = saves;
            IsNewPlayer = false;
            SaveAll(true, false);
        }

        // Forgets the player's progress: a new save replaces it.
        public void ResetProgress()
        {
            LocalStorage.Delete();
            SavesData = LocalStorage.GetLocalSaves();
            IsNewPlayer = true;
            SaveAll(true, false);
        }

        public void SaveAll(bool immediately)
        {
            SaveAll(immediately, true);
        }

        public void SaveAll(bool force = false, bool syncWithServer = true)
        {
            if (SavesData == null)
                return;
            Write();
        }

        protected virtual void OnApplicationPause(bool paused)
        {
            if (paused)
                OnApplicationQuit();
        }

        protected virtual void OnApplicationQuit()
        {
            if (SavesData == null)
                return;
            if (MonoSingleton<GameController>.HasInstance)
                foreach (var item in MonoSingleton<GameController>.Instance.SpecialEvents.Items)
                    item.UpdateData(SavesData.SpecialEvents);
            Write();
        }

        private void Write()
        {
            var progress = SavesData.Progress;
            progress.SaveTime = DateTimeUtils.GetCurrentTime();
            progress.LastUpdateTime = progress.SaveTime;
            try
            {
                LocalStorage.Save(SavesData);
            }
            catch (Exception e)
            {
                Debug.LogError("Saves: can't write the save: " + e.Message);
            }
        }
    }
}
