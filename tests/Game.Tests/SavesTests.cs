// The saves: what the game saved is there at its next start, and the save serializers' rules and
// error paths (unknown members and class ids, old save versions, unreadable files).
using System;
using System.IO;
using Assets.Scripts.Core;
using EncryptStringSample;
using GameDevWare.Serialization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Members typed as this interface are written with a "_type" key holding the class's
    /// pseudonym, and that name picks the class to create on reading.
    /// </summary>
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface ISavesTestShape
    {
    }

    /// <summary>
    /// "square" is the name written to "_type" for this class, so the JSON does not depend on the
    /// type's own name.
    /// </summary>
    [ClassPseudonym("square")]
    public class SavesTestSquare : ISavesTestShape
    {
        public int Side;
    }

    /// <summary>
    /// The member is typed only as the interface, so reading it back needs the "_type" name to know
    /// which class to create.
    /// </summary>
    public class SavesTestHolder
    {
        public ISavesTestShape Shape;
    }

    public class SavesTests : IDisposable
    {
        /// <summary>
        /// Each test has its own directory under the temp path, from a new Guid, because xUnit
        /// makes a new instance of the class for each test; saves from one test never reach
        /// another.
        /// </summary>
        private readonly string _dataDir;

        public SavesTests()
        {
            _dataDir = Path.Combine(Path.GetTempPath(), "saves-tests-" + Guid.NewGuid().ToString("N"));
            // Set before the Reset, so the StorageController made after it reads and writes
            // data.json under this directory.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
        }

        public void Dispose()
        {
            // Reset first, then the variable is cleared and the directory removed with its
            // data.json and any data.json.bad copy.
            EngineHost.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir))
                Directory.Delete(_dataDir, true);
        }

        // A start of the game: the engine's objects go, and the StorageController that comes next
        // reads what is on the disk.
        private static StorageController Restart()
        {
            EngineHost.Reset();
            return MonoSingleton<StorageController>.Instance;
        }

        private string SavesFile
        {
            // The tests read this file to check what was written, and write it themselves to stand
            // in for old or broken saves.
            get { return Path.Combine(_dataDir, "data.json"); }
        }

        [Fact]
        public void WhatTheGameSavedIsThereAtTheNextStart()
        {
            var storage = MonoSingleton<StorageController>.Instance;
            Assert.True(storage.IsNewPlayer);
            Assert.Equal("GardenScene", storage.SavesData.LastScene);
            Assert.Equal(0, storage.Progress.Coins);

            // One value in each block of the saves (progress, FUE flags, boosters, purchase
            // history, a special event's save item), so the restart below checks that each block
            // comes back.
            storage.Progress.Coins = 250;
            storage.Progress.Match3Level = 12;
            storage.Progress.AddFUEFlags(ProgressData.FUEFlags.TournamentStarted);
            storage.SavesData.AddBoosters(BoosterType.Bomb, 3);
            storage.IAPHistory.AddNewPurchase(new IAPProduct(new ProductDto { key = "coins_pack_1" }));
            storage.SavesData.SpecialEvents.GetOrCreateById("ors").universalSave = new OneReelShowSaveItem { chestKeyCount = 2 };
            storage.SaveAll(force: true);

            // The file is the cipher's text, not the JSON.
            string file = File.ReadAllText(SavesFile);
            Assert.DoesNotContain("{", file);
            // Decrypted with the same key, the text holds the coins under the short key "c": the
            // 250 set above.
            Assert.Contains("\"c\":250", StringCipher.Decrypt(file, LocalStorage.EncryptionKey));

            var next = Restart();
            // Restart made a new StorageController, so every value checked below was read from the
            // disk, not kept in memory.
            Assert.NotSame(storage, next);
            Assert.False(next.IsNewPlayer);
            Assert.Equal(250, next.Progress.Coins);
            Assert.Equal(12, next.Progress.Match3Level);
            Assert.True(next.Progress.CheckFUEFlags(ProgressData.FUEFlags.TournamentStarted));
            Assert.Equal(3, next.SavesData.GetBoosterCount(BoosterType.Bomb));
            Assert.True(next.IAPHistory.IsProductPurchased(new IAPProduct(new ProductDto { key = "coins_pack_1" })));
            // The one purchase recorded above is enough to make the player a depositor.
            Assert.True(next.IAPHistory.IsDepositor());
            // universalSave is typed more loosely than OneReelShowSaveItem, but it comes back as
            // that same class with its value.
            var ors = Assert.IsType<OneReelShowSaveItem>(next.SavesData.SpecialEvents.GetById("ors").universalSave);
            Assert.Equal(2, ors.chestKeyCount);
        }

        [Fact]
        public void SaveItemsSkipUnknownMembersAndLeaveOutDefaults()
        {
            var context = SavesSerialization.CreateContext();
            var item = new SpecialEventSaveItem("e1") { EndTime = 99 };
            item.SetValue(SpecialEventSaveKey.PiggyBankSegment, 4);
            // The same context is used to write and to read, so the short keys and left-out
            // defaults match both ways.
            string json = Json.SerializeToString(item, context);
            // Compact members at their default (isStarted, progress) are left out; keys are the short names.
            Assert.DoesNotContain("\"s\"", json);
            Assert.DoesNotContain("\"p\"", json);
            Assert.Contains("\"et\":99", json);

            // Inserting at index 1, just after the opening brace, puts an unknown member "zz"
            // first; its value nests arrays and objects, and reading skips all of it. The trailing
            // comma is valid because the item always has at least "et" after it.
            var read = Json.Deserialize<SpecialEventSaveItem>(json.Insert(1, "\"zz\":{\"a\":[1,{\"b\":2}]},"), context);
            Assert.Equal("e1", read.id);
            Assert.Equal(99, read.EndTime);
            Assert.Equal(4, read.GetValue(SpecialEventSaveKey.PiggyBankSegment));

            // An enum saved as its number (ExtendedDataMember's serializeType) reads back as the enum.
            var ads = Json.Deserialize<AdsHistoryItem>(Json.SerializeToString(new AdsHistoryItem { Location = AdLocation.Journal, Views = 2 }, context), context);
            Assert.Equal(AdLocation.Journal, ads.Location);
            Assert.Equal(2, ads.Views);
        }

        [Fact]
        public void AnUnknownSaveItemIdLosesOnlyThatItem()
        {
            var context = SavesSerialization.CreateContext();
            // Each "u" is an array of a class id and an object: 99 is an id that no class is
            // registered for, while 5 is read as OneReelShowSaveItem, whose "jc" is
            // jackpotCoinsCount (40).
            var block = Json.Deserialize<SpecialEventsBlock>(
                "{\"e\":[{\"i\":\"old\",\"p\":5,\"u\":[99,{\"x\":1}]},{\"i\":\"ors\",\"u\":[5,{\"jc\":40}]}]}", context);

            var old = block.GetById("old");
            Assert.Equal(5, old.progress);
            // Only the unknown universalSave is lost: its event keeps progress 5, and the next
            // event reads in full.
            Assert.Null(old.universalSave);
            Assert.Equal(40, Assert.IsType<OneReelShowSaveItem>(block.GetById("ors").universalSave).jackpotCoinsCount);
        }

        [Fact]
        public void AClassActivatorNamesTheClassAndRefusesUnknownNames()
        {
            var context = SavesSerialization.CreateContext();
            string json = Json.SerializeToString(new SavesTestHolder { Shape = new SavesTestSquare { Side = 3 } }, context);
            Assert.Contains("\"_type\":\"square\"", json);
            Assert.Equal(3, Assert.IsType<SavesTestSquare>(Json.Deserialize<SavesTestHolder>(json, context).Shape).Side);

            // Here the reader fails instead: an unknown "_type" name and a missing "_type" both
            // throw JsonSerializationException, rather than leaving the member null.
            Assert.Throws<JsonSerializationException>(() => Json.Deserialize<SavesTestHolder>("{\"Shape\":{\"_type\":\"circle\"}}", context));
            Assert.Throws<JsonSerializationException>(() => Json.Deserialize<SavesTestHolder>("{\"Shape\":{\"Side\":3}}", context));
        }

        // An old game's flat save: its progress and its boosters as that version wrote them.
        private static string OldSave(int version, ISaveSerializer serializer)
        {
            // The old flat layout uses long keys ("Version", "Progress", "Coins"), where the
            // current format uses short ones such as "v" and "c".
            var save = new JSONObject();
            save.AddField("Version", version);
            var progress = new JSONObject();
            progress.AddField("Coins", 300);
            progress.AddField("Match3Level", 40);
            progress.AddField("Hearts", 4);
            save.AddField("Progress", progress);
            // The boosters go through the serializer of the version under test, so each version's
            // own booster layout is what the loader has to read.
            serializer.SaveBoosters(save, new System.Collections.Generic.Dictionary<BoosterType, int>
            {
                { BoosterType.Bomb, 2 },
                { BoosterType.Swap, 5 }
            });
            return save.ToString();
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void AnOldSaveIsMovedToTheCurrentFormat(int version)
        {
            // Version 1 gets SaveSerializerV1, version 2 gets SaveSerializerV2, and any other
            // version gets SaveSerializerV3.
            ISaveSerializer writer = version == 1 ? new SaveSerializerV1() : version == 2 ? (ISaveSerializer)new SaveSerializerV2() : new SaveSerializerV3();
            Directory.CreateDirectory(_dataDir);
            // The file is encrypted like a real save, because the loader decrypts it before
            // parsing.
            File.WriteAllText(SavesFile, StringCipher.Encrypt(OldSave(version, writer), LocalStorage.EncryptionKey));

            // This is the first StorageController made since the file was written, so it loads
            // that file and moves it to the current version.
            var storage = MonoSingleton<StorageController>.Instance;
            Assert.False(storage.IsNewPlayer);
            Assert.Equal(SavesData.CurrentVersion, storage.SavesData.Version);
            Assert.Equal(300, storage.Progress.Coins);
            Assert.Equal(40, storage.Progress.Match3Level);
            Assert.Equal(4, storage.Progress.Hearts);
            Assert.Equal(2, storage.SavesData.GetBoosterCount(BoosterType.Bomb));
            Assert.Equal(5, storage.SavesData.GetBoosterCount(BoosterType.Swap));

            // Saved again, it is in the current format.
            storage.SaveAll(force: true);
            Assert.Equal(300, Restart().Progress.Coins);
            // "v" is the current format's version key, so this shows the file was written again in
            // the current format and not left as it was.
            Assert.Contains("\"v\":" + SavesData.CurrentVersion, StringCipher.Decrypt(File.ReadAllText(SavesFile), LocalStorage.EncryptionKey));
        }

        /// <summary>
        /// The first save uses the old layout with a version no serializer reads, the second uses
        /// the short keys with version 99, and the third is not JSON at all.
        /// </summary>
        [Theory]
        [InlineData("{\"Version\":7,\"Progress\":{\"Coins\":5}}")]
        [InlineData("{\"v\":99,\"p\":{\"c\":5}}")]
        [InlineData("not a save")]
        public void AnUnreadableSaveIsKeptAsideAndTheGameStartsAnew(string save)
        {
            Directory.CreateDirectory(_dataDir);
            // The file is written without encryption; none of the three can be read as a save.
            File.WriteAllText(SavesFile, save);

            var storage = MonoSingleton<StorageController>.Instance;
            Assert.True(storage.IsNewPlayer);
            Assert.Equal(0, storage.Progress.Coins);
            // The unreadable text is kept as it was at data.json.bad, and the player starts with
            // nothing: a new player with 0 coins.
            Assert.Equal(save, File.ReadAllText(SavesFile + ".bad"));
            // Parse throws SavesFormatException for each text, yet the StorageController above
            // still started.
            Assert.Throws<SavesFormatException>(() => LocalStorage.Parse(save));
        }
    }
}
