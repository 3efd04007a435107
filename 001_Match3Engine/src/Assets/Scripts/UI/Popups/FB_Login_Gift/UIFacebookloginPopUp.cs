/*
 * Popup offering a coin reward for logging in to Facebook, with the amount taken from game
 * settings. OpenWindow(object) accepts an optional bool that decides whether closing fires the
 * social platform's reminder callback. The login button and the close button both end in
 * CloseWindow, which also closes the GameFUE window unless the login path cleared _closeFue first.
 */
using Assets.Scripts._4_UI.Windows;
using TMPro;
using UnityEngine;

namespace Assets.Scripts.UI.Popups.FB_Login_Gift
{
    public class UIFacebookloginPopUp : UIBaseWindow
    {
        [SerializeField] private TextMeshProUGUI _rewardMoneyLabel;
        /// <summary>
        /// Set only when OpenWindow receives a bool; a null or non-bool argument keeps the value
        /// from the previous opening.
        /// </summary>
        private bool _needShowButton;
        private bool _closeFue = true;

        public override void OpenWindow(object paramsData)
        {
            if (paramsData is bool)
            {
                _needShowButton = (bool) paramsData;
            }

            base.OpenWindow();
            _rewardMoneyLabel.text = ResourceManager.GetGameSettings().facebook_login_reward_coins.ToString();
        }

        public override void OpenWindow() => OpenWindow(null);

        public override void TryCloseWindowByEscapeButton()
        {
            ClickCloseButton();
        }

        public void FbLoginButtonAction()
        {
            MonoSingleton<SocialController>.Instance.FriendsPlatform.LoginToFbWithInternetChecking(
                FacebookSocialPlatform.FbLoginRewardedType.RewardedCoins, null);
            // Cleared before CloseWindow so that the login path leaves the GameFUE window open.
            _closeFue = false;
            CloseWindow();
        }

        public void ClickCloseButton()
        {
            MonoSingleton<SocialController>.Instance.FriendsPlatform.ClearInternalFbCallBack();
            CloseWindow();
        }

        public override void CloseWindow()
        {
            if (_needShowButton)
            {
                MonoSingleton<SocialController>.Instance.FriendsPlatform.CallFbReminderCb();
            }

            base.CloseWindow();
            if (_closeFue)
            {
                UIGameFUEWindow uigamefueWindow = UIMainController.Instance.GetWindow<UIGameFUEWindow>("GameFUE");
                uigamefueWindow.CloseWindow();
            }
        }
    }
}
