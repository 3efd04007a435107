/*
 * Debug panel for the battle pass event. It can overwrite the score, reset claimed rewards and
 * viewed cutscenes, or claim every reward at once.
 */
using TMPro;
using UnityEngine;

namespace SpecialEvents.BattlePass
{
    public class BattlePassCheats : Cheats.EventCheats<BattlePassEventItem, BattlePassMainDialog>
    {
        [SerializeField] private TMP_InputField _scoreInputField;

        private int _score;

        public override void Open()
        {
            base.Open();
            _scoreInputField.text = _score.ToString();
        }

        public void SetScore()
        {
            if (!string.IsNullOrEmpty(_scoreInputField.text))
            {
                // Text that is not a valid integer leaves _score at 0, and that 0 is then written
                // as the score.
                int.TryParse(_scoreInputField.text, out _score);
                _eventItem.Score = _score;
                _eventItem.LastAddedScore = 0;
                _eventItem.LastShownScore = _score;
            }
        }

        public void ResetRewards()
        {
            _eventItem.GetPart<RewardProductPart>().Reset();
            var cutscenesPart = _eventItem.GetPart<CutscenesPart>();
            if (cutscenesPart != null)
            {
                // The cutscenes part is optional; when present, every cutscene is marked unviewed
                // again.
                cutscenesPart.cutScenesData.ForEach(x => x.Viewed = false);
            }
        }

        public void ReceiveAllRewards()
        {
            // No completion callback is passed, so the event item's IsAllRewardsCollected flag is
            // left as it is.
            _eventItem.GetPart<BattlePassPart>().ReceiveAllRewards(null);
        }
    }
}
