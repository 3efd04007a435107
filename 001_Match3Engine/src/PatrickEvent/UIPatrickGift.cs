/*
 * Gift marker on the event's reward track. The dialog initializes it with one reward and the
 * current level. It shows the reward's level and lights a shine once that level is reached, and on
 * request it opens a bubble tooltip anchored to its own RectTransform.
 */
using System.Linq;
using Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PatrickEvent
{
    public class UIPatrickGift : MonoBehaviour
    {
        [SerializeField] private TMP_Text _levelText;
        [SerializeField] private GameObject _shine;

        private RectTransform _rect;
        private DetailRewardInfoData _tooltipData;

        public RewardEventData Reward { get; private set; }
        public RectTransform Rect
        {
            get
            {
                // The RectTransform is looked up once on first access and then reused.
                if (_rect == null)
                {
                    _rect = GetComponent<RectTransform>();
                }
                return _rect;
            }
        }

        public void Init(RewardEventData reward, DetailRewardInfoData tooltipData, int curLevel)
        {
            Reward = reward;
            _tooltipData = tooltipData;

            // A reward counts as reached at its own level. For example, a level-3 reward shines
            // when curLevel is 3.
            var isReached = Reward.level <= curLevel;
            _levelText.text = Reward.level.ToString();
            SetShine(isReached);
        }

        private void SetShine(bool status)
        {
            // The shine object is optional, so gifts without one just skip the highlight.
            if (_shine != null)
            {
                _shine.SetActive(status);
            }
        }

        /// <summary>
        /// Init must have run first, because this reads Reward.pack and the stored tooltip data.
        /// </summary>
        public void ShowRewardTooltip()
        {
            var rewards = new RewardsList(Reward.pack.GetRewards().ToList());
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("DetailRewardDialog", null, rewards, Rect, _tooltipData, DetailRewardViewType.BUBBLE);
        }
    }
}
