/*
 * Main event dialog. On open it points the shared match-3 loading state at the event's current
 * level and shows the reward track. The play and info buttons close it and open the start window
 * or the hint dialog. If the player backs out of either one, this same dialog is reopened with the
 * same event. Only a direct Close clears the event level state. The button paths call the base
 * Close, so that state stays set for the level being started.
 */
using DG.Tweening;
using Match3Engine;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PatrickEvent
{
    public class PatrickDialog : BaseDialogEventDialog<PatrickEventItem>
    {
        [SerializeField] private TMP_Text _playButtonText;

        [Header("Gifts")]
        [SerializeField] private List<UIPatrickGift> _gifts;

        [Header("Progress")]
        [SerializeField] private Slider _progressSlider;
        [SerializeField] private UIPointSlider _pointSlider;
        [SerializeField] private TMP_Text _progressText;
        [SerializeField] private Ease _animType;
        [SerializeField] private float _progressAnimDuration = 1.5f;

        protected override void OnOpen(params object[] param)
        {
            base.OnOpen(param);

            // Both parts are read from the same event asset, and the next two calls depend on
            // them.
            var levelEventPart = _specialEvent.GetPart<LevelEventPart>();
            var rewardPart = _specialEvent.GetPart<RewardPart>();

            InitM3Part(levelEventPart);
            InitUI(rewardPart, levelEventPart);
        }

        /// <summary>
        /// Writes static LevelLoadController fields so the next match-3 start uses the event's
        /// level type, promo type and level number, not regular progress.
        /// </summary>
        private void InitM3Part(LevelEventPart levelEventPart)
        {
            GameManager.Match3Module.Match3Manager.SetCurrentMatch3Type(Match3Type.Default);
            AdditionalMatch3Data match3Data = levelEventPart.match3Data;
            LevelLoadController.Match3Type = match3Data.type;
            LevelLoadController.PromoType = match3Data.promoType;

            LevelLoadController.CurrentLevel = levelEventPart.Progress;

            // The mechanics asset is optional. When the bundle lookup returns null, nothing is
            // registered and the content is still refreshed for the event type.
            MechanicsSettings mechanicsSetting = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<MechanicsSettings>("events_ui", levelEventPart.mechanicsSettingsSO, true);
            if (mechanicsSetting != null)
            {
                GameManager.Match3Module.AddEventMechanicsSO(mechanicsSetting);
            }
            GameManager.Match3Module.ContentManager.UpdateContent(LevelLoadController.Match3Type);
        }

        private void InitUI(RewardPart rewardPart, LevelEventPart levelEventPart)
        {
            int curLevel = levelEventPart.Progress;
            // The last reward must exist and must carry the highest level. An empty reward list
            // makes this index -1 and throws.
            int maxLevel = rewardPart.rewards[rewardPart.rewards.Count - 1].level;

            var rewards = rewardPart.rewards;
            // Gifts are matched to rewards by index, so _gifts needs at least as many entries as
            // there are rewards.
            for (int i = 0; i < rewards.Count; i++)
            {
                var icon = _gifts[i];
                icon.Init(rewards[i], _specialEvent.TooltipData, curLevel);
            }

            _playButtonText.text = string.Format(Language.Get("TasksForLevelWindow.TitleFmt", "Common"), curLevel);
            UpdateSlider(curLevel, maxLevel);
        }

        private void UpdateSlider(int curLevel, int maxLevel)
        {
            // Animates the point slider from two steps behind to one step behind the current
            // level. For example, curLevel 5 animates from point 3 to point 4.
            _pointSlider.UpdateSlider(curLevel - 2, curLevel - 1, _progressAnimDuration, _animType);
            _progressText.text = curLevel.ToString();
        }

        public override void OnAcceptButtonClick()
        {
            // IsOpened is cleared before anything else so a repeated click does nothing. The base
            // Close call below skips this class's override, so DisableEvent is not run on this
            // path.
            if (IsOpened == false) return;

            IsOpened = false;

            // If the start window ends in any way other than accepted, this dialog is reopened by
            // its own name with the same event.
            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, (x) =>
            {
                if (x.CallbackType != PopupCallbackType.Accepted)
                {
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(nameId, null, _specialEvent);
                }
            });

            base.Close();
        }

        public void OnInfoButtonClick()
        {
            if (IsOpened == false) return;

            // Opens the hint dialog. If it is dismissed without accepting, this dialog comes back.
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.HintDialogName, (x) =>
            {
                if (x.CallbackType != PopupCallbackType.Accepted)
                {
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(nameId, null, _specialEvent);
                }
            }, _specialEvent);

            base.Close();
        }

        public override void Close()
        {
            if (IsOpened == false) return;
            
            // Reached only when the dialog is closed directly, not from the play or info buttons,
            // which call the base Close. It turns off the event level setup made in InitM3Part.
            LevelLoadController.DisableEvent();

            base.Close();
        }
    }
}
