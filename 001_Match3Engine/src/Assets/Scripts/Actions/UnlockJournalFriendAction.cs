/*
 * Scene action that unlocks a journal friend by id and finishes in the same frame.
 */
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class UnlockJournalFriendAction : ScActionBase
    {
        public string friendId;

        public override void Start()
        {
            base.Start();
            UnlockJournalFriend();
            Finish();
        }

        public override void Finish()
        {
            base.Finish();
        }

        public override void ForceFinish()
        {
            // The unlock runs before the base force finish, so a skipped action still unlocks the
            // friend.
            UnlockJournalFriend();
            base.ForceFinish();
        }

        private void UnlockJournalFriend()
        {
            GameController.Instance.Journal.UnlockJournalFriend(friendId);
        }
    }
}
