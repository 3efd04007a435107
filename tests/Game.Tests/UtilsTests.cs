// The project's own helpers that need nothing but the engine's core.
using System;
using BackOfficeSDK;
using Match3Engine;
using UnityEngine;
using WSocket;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test drives one helper directly, with no game start; the singleton test resets the
    /// engine host before and after, so its instance does not carry into other tests.
    /// </summary>
    public class UtilsTests
    {
        [Fact]
        public void B64XScramblesAndRestores()
        {
            // Encode takes no key, yet it must still change the text and Decode must give it back
            // exactly.
            string scrambled = B64X.Encode("coins=250;level=12");
            Assert.NotEqual("coins=250;level=12", scrambled);
            Assert.Equal("coins=250;level=12", B64X.Decode(scrambled));

            // With a key, a non-ASCII text must round-trip, and decrypting with a different key
            // must not give back the original.
            string withKey = B64X.Encrypt("ünïcode text", "secret");
            Assert.Equal("ünïcode text", B64X.Decrypt(withKey, "secret"));
            Assert.NotEqual("ünïcode text", B64X.Decrypt(withKey, "other!"));
        }

        [Fact]
        public void EncryptorRoundTripsLongText()
        {
            var encryptor = new Encryptor("password_for_encryption");
            // The 5000 repeated characters make the input long; a fresh Encryptor built from the
            // same password decrypts it, so decryption needs only the password and no state from
            // the first instance.
            string text = new string('x', 5000) + "{\"account\":\"guest\"}";
            byte[] data = encryptor.Encrypt(text);
            Assert.Equal(text, new Encryptor("password_for_encryption").Decrypt(data));
        }

        [Fact]
        public void MaskKeepsLayersInRange()
        {
            var mask = new Mask(0, 3, 40);
            Assert.True(mask.HasLayer(0));
            Assert.True(mask.HasLayer(3));
            Assert.False(mask.HasLayer(8));
            // AddLayer and RemoveLayer return the mask, so the calls chain; afterwards 8 is set
            // and 0 is cleared.
            mask.AddLayer(8).RemoveLayer(0).AddLayer(32);
            Assert.True(mask.HasLayer(8));
            Assert.False(mask.HasLayer(0));
            // Invert flips every layer: 0, cleared above, becomes set, and 3 becomes unset.
            mask.Invert();
            Assert.True(mask.HasLayer(0));
            Assert.False(mask.HasLayer(3));
        }

        [Fact]
        public void DateTimeUtilsParsesPackedAndTextDates()
        {
            // The int is read as yyyyMMdd, so 20201031 is 31 October 2020; 0 gives the default
            // DateTime, and month 13 in 20201331 throws.
            Assert.Equal(new DateTime(2020, 10, 31), DateTimeUtils.ParseIntDate(20201031));
            Assert.Equal(default(DateTime), DateTimeUtils.ParseIntDate(0));
            Assert.Throws<ArgumentOutOfRangeException>(() => DateTimeUtils.ParseIntDate(20201331));
            // A yyyy-MM-dd string gives a Unix time that UnixTimeToDateTime turns back into the
            // same date; a dotted day-first string and null both give 0.
            int t = DateTimeUtils.ParceDateString("2021-02-03");
            Assert.Equal(new DateTime(2021, 2, 3), DateTimeUtils.UnixTimeToDateTime(t));
            Assert.Equal(0, DateTimeUtils.ParceDateString("03.02.2021"));
            Assert.Equal(0, DateTimeUtils.ParceDateString(null));
        }

        [Fact]
        public void FocusSingletonKeepsOneInstance()
        {
            EngineHost.Reset();
            var first = WSocket.MonoSingleton.GetInstance();
            Assert.Same(first, WSocket.MonoSingleton.GetInstance());
            // The hand-made duplicate is destroyed by the next frame while the first instance
            // survives; == null uses Unity's equality, which reports destroyed objects as null.
            var duplicate = new GameObject("copy").AddComponent<WSocket.MonoSingleton>();
            EngineHost.Frame();
            Assert.True(duplicate == null);
            Assert.True(first != null);
            EngineHost.Reset();
        }
    }
}
