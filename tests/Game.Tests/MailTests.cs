// The mailbox: a mail with a reward, sent as the story's reward actions send it, opens in its popup from the
// garden's queue and is paid as the player takes it; the rules the mailbox rests on: a mail is paid once,
// even after a restart, and an unknown mail is no fault.
using Assets.Scripts.Core;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MailTests : GameStartFixture
    {
        /// <summary>
        /// Read through StorageController on every use, so after EngineHost.Reset it gives the
        /// restarted game's progress and not a copy kept from before.
        /// </summary>
        private static ProgressData Progress
        {
            get { return MonoSingleton<StorageController>.Instance.Progress; }
        }

        [Fact]
        public void AMailFromTheQueueShowsItsCoinsAndPaysThemWhenTaken()
        {
            StartInGarden();
            // This test alone starts in the garden, because the popup needs the garden's queue and
            // UI; the other tests call MailSystem and the saves directly.
            MailSystem mails = MonoSingleton<GameController>.Instance.MailSystem;
            int coins = Progress.Coins;
            Mail mail = mails.GetMailById("Chapter1Reward");

            // The callback claims the mail, so the coins arrive only when the popup's continue
            // button runs it, not when the mail is queued; RunFor lets the queue open the popup.
            mails.AddMailAndOpenInQueue(mail, p => mails.ClaimMail(mail, true));
            EngineHost.RunFor(0.5f);

            var popup = UIMainController.Instance.GetWindow<UIBaseMailPopup>(mail.PrefabName);
            Assert.True(popup.gameObject.activeInHierarchy);
            // The popup's cost text shows the same 100 coins that the claim later adds to
            // Progress.Coins.
            Assert.Equal("100", popup.costTextElement.text);
            Assert.True(mails.HasMail("Chapter1Reward"));

            popup.OnContinueButtonClick();

            Assert.Equal(coins + 100, Progress.Coins);
            Assert.False(mails.HasMail("Chapter1Reward"));
        }

        [Fact]
        public void AMailIsPaidOnceAndNeverComesBackEvenAfterARestart()
        {
            MailSystem mails = MonoSingleton<GameController>.Instance.MailSystem;
            int coins = Progress.Coins;
            Mail mail = mails.GetMailById("Chapter1Reward");
            mails.ClaimMail(mail, true);
            // The second claim of the same mail must pay nothing: the balance is coins + 100, not
            // coins + 200.
            mails.ClaimMail(mail, true);
            Assert.Equal(coins + 100, Progress.Coins);

            EngineHost.Reset();
            // The MailSystem is fetched again after the restart, because the earlier reference
            // belongs to the game before Reset.
            mails = MonoSingleton<GameController>.Instance.MailSystem;
            mails.AddMail("Chapter1Reward");
            // Adding and claiming the mail again after the restart pays nothing, so the claimed
            // state survives in the saves.
            mails.ClaimMail(mails.GetMailById("Chapter1Reward"), true);

            Assert.False(mails.HasMail("Chapter1Reward"));
            Assert.Equal(coins + 100, Progress.Coins);
        }

        [Fact]
        public void AMailAddedTwiceIsHeldOnceAndAMailRemovedUnpaidCanStillBeClaimed()
        {
            MailSystem mails = MonoSingleton<GameController>.Instance.MailSystem;
            int coins = Progress.Coins;
            mails.AddMail("Chapter1Reward");
            mails.AddMail("Chapter1Reward");
            // Two adds of one id leave a single entry in SavesData.Mails.
            Assert.Single(MonoSingleton<StorageController>.Instance.SavesData.Mails);

            mails.RemoveMail("Chapter1Reward");
            Assert.False(mails.HasMail("Chapter1Reward"));
            Assert.Equal(coins, Progress.Coins);

            // Removing the mail unpaid did not mark it claimed, so this claim still pays the 100
            // coins.
            mails.ClaimMail(mails.GetMailById("Chapter1Reward"), true);
            Assert.Equal(coins + 100, Progress.Coins);
        }

        [Fact]
        public void AnUnknownMailIsNoFault()
        {
            MailSystem mails = MonoSingleton<GameController>.Instance.MailSystem;
            int coins = Progress.Coins;
            // GetMailById gives null for an id it does not know; the three calls below take that
            // null or the unknown id without throwing, add no mail to the saves and pay no coins.
            Mail mail = mails.GetMailById("NoSuchChapterReward");

            Assert.Null(mail);
            mails.ClaimMail(mail, true);
            mails.AddMail("NoSuchChapterReward");
            mails.AddMailAndOpen(mail);
            Assert.Empty(MonoSingleton<StorageController>.Instance.SavesData.Mails);
            Assert.Equal(coins, Progress.Coins);
        }
    }
}
