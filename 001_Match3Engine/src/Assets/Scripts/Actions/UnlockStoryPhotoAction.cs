/*
 * Scene action that unlocks a story photo in the journal by its id, then finishes immediately.
 */
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class UnlockStoryPhotoAction : ScActionBase
    {
        /// <summary>
        /// фотка
        /// </summary>
        public string photoId;

        public override void Start()
        {
            base.Start();
            UnlockStoyPhoto();
            Finish();
        }

        public override void Finish()
        {
            base.Finish();
        }

        public override void ForceFinish()
        {
            // The unlock runs before the base force finish, so a skipped action still grants the
            // photo.
            UnlockStoyPhoto();
            base.ForceFinish();
        }

        private void UnlockStoyPhoto()
        {
            GameController.Instance.Journal.UnlockStoryPhoto(photoId);
        }
    }
}
