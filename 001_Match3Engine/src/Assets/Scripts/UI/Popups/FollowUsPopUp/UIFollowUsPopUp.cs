/*
 * Popup that grants coins for following the game's page. The OK button records the click in
 * progress, credits the reward from game settings, opens the page in a new tab, shows the
 * reward-received popup and closes itself.
 */
using System;
using Assets.Scripts._4_UI.Windows;
using Assets.Scripts.Core;
using TMPro;
using UnityEngine;

namespace Assets.Scripts.UI.Popups.FollowUsPopUp
{
    public class UIFollowUsPopUp : UIBaseWindow
    {
        [SerializeField] private TMP_Text _rewardLabel;

        [SerializeField] private UnityEngine.UI.Button _okButton;

        private int _rewardCoins;

        protected override void CreateWindow()
        {
            base.CreateWindow();
            // The listener is attached here rather than in OpenWindow, so it is added once per
            // CreateWindow call.
            _okButton.onClick.AddListener(ActionButtonOkClick);
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            // Read again on every opening, so the shown amount and the credited amount follow the
            // current settings.
            _rewardCoins = ResourceManager.GetGameSettings().follow_us_reward_value;
            _rewardLabel.text = _rewardCoins.ToString();
        }

        public void ActionButtonOkClick()
        {
            MonoSingleton<StorageController>.Instance.Progress.EverClickFollowUs = true;
            MonoSingleton<GameController>.Instance.AddCoins(_rewardCoins, false, false, true);
            AppUtils.OpenLinkInNewTab("https://followus.example/page/", true);
            UIRewardWindow uirewardWindow = UIMainController.Instance.GetWindow<UIRewardWindow>("RewardReceived");
            uirewardWindow.ChangeRewardPopUp(UIRewardType.Coins, _rewardCoins, 0);
            uirewardWindow.OpenPopup((Action<PopupCallbackParameters>) (x => {}));
            CloseWindow();

            // Analytics is reported only when the analytics singleton exists and the reward is
            // positive; a zero reward still runs the rest of the flow.
            if (MonoSingleton<AnalyticsController>.HasInstance)
            {
                if (_rewardCoins > 0)
                {
                    MonoSingleton<AnalyticsController>.Instance.TrackCoinsEarned(
                        _rewardCoins, "follow_us", "location");
                }
            }
        }
    }
}
