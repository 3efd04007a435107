/*
 * Moss is a chip with a level from 0 to MAX_LEVEL. A match beside it or an explosion lowers the
 * level, and DoInteraction(true) can raise it. Reaching 0 plays destroy effects and removes the
 * chip. LevelDown stores the session move count so that LevelUp does nothing later in that same
 * move.
 */
using UnityEngine;

namespace Match3Engine
{
    public class Moss : Chip
    {
        private const int MAX_LEVEL = 2;
        [SerializeField] private SpriteCollection _mossArt;
        [SerializeField] private SpriteRenderer _mossSr;
        private int _level;
        private int _prevMovesCount;

        #region BEGIN

        public override string MechSetName => "Moss";

        public void Initialize(int skinId, int level)
        {
            _level = level;
            // skinId counts from 1, so skinId 1 selects sprites[0] of the default group.
            SetArt(skinId - 1);

            // Moss created below full level starts on the level-down animation.
            if (_level < MAX_LEVEL)
                PlayAnimation("MossLevelDown", false);
        }

        private void SetArt(int artId) => _mossSr.sprite = _mossArt.GetDefaultSpriteGroup().sprites[artId];

        #endregion

        #region MATCH3

        public override bool OnMatchNear(int nearId)
        {
            DoInteraction(false);
            return true;
        }

        public override bool OnExplode()
        {
            DoInteraction(false);
            return true;
        }

        public void DoInteraction(bool matchMissed)
        {
            if (matchMissed)
                LevelUp();
            else
                LevelDown();
        }

        private void LevelDown()
        {
            if (_level <= 0)
                return;

            _level--;
            // Stored so a LevelUp requested later in this same move is ignored.
            _prevMovesCount = MonoSingleton<SessionAssistant>.Instance.MovesCount;
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName, 0f);

            // Example: level 1 drops to 0 and the chip is crushed; level 2 drops to 1 and only the
            // level-down effect and animation play.
            if (_level <= 0)
                TryCrush();
            else
            {
                MechSet.PlayEffect<EffectBase>("MossLevelDownEffect", transform.position);
                PlayAnimation("MossLevelDown", false);
            }
        }

        private void LevelUp()
        {
            // No growth in the move that last shrank the moss.
            if (_prevMovesCount == MonoSingleton<SessionAssistant>.Instance.MovesCount)
                return;

            if (_level < MAX_LEVEL)
            {
                MechSet.PlayEffect<EffectBase>("MossLevelUpEffect", transform.position);
                MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.AppearClipName, 0f);
                PlayAnimation("MossLevelUp", false);
            }
            else
                return;

            _level++;
            // The check above keeps _level below MAX_LEVEL before the increment, so the clamp
            // holds it within 0 to 2.
            _level = Mathf.Clamp(_level, 0, MAX_LEVEL);
        }

        private void TryCrush()
        {
            MechSet.PlayEffect<EffectBase>("MossDestroyEffect", transform.position);
            PlayAnimation("MossDestroy", false);
            MechSet.PlayEffect<EffectBase>("CrushEffect", _tr.position);
            DestroyChip();
        }

        public override bool OnDefaultClick(Slot selected)
        {
            // Below full level, the click is refused by returning false.
            if (_level < MAX_LEVEL)
                return false;

            return base.OnDefaultClick(selected);
        }
        #endregion
    }
}
