using Scripts.UI.Windows.PostGameWindow.PostLevelRewards.Base;
using TMPro;
using UnityEngine;

[UIWindow("RewardWindow", false, UILayer.MiddleWindow)]
public class UIRewardWindow : UIPopupWindow
{
    public TMP_Text titleText;
    public TextMeshProUGUI rewardText;

    public GameObject facebookSet;
    public GameObject coinsAddedSet;
    public GameObject lifeSet;

    public RectTransform startPointOfCoinAnim;

    private UIRewardType _rewardType;

    public TMP_Text TitleText
    {
        set
        {
            titleText = value;
        }
    }

    private BaseReward _coinReward;

    public void ChangeRewardPopUp(UIRewardType rewardType, int coinCount, int lifesCount)
    {
        Refresh();

        titleText.text = Language.Get("RewardTitleText", "Common");

        _rewardType = rewardType;
        switch (_rewardType)
        {
            case UIRewardType.Coins:
            {
                rewardText.text = string.Format(Language.Get("RewardText.Coins", "Common"), coinCount);
                coinsAddedSet.SetActive(true);

                _coinReward = BaseReward.CreateRewardByType(RewardType.Coins, coinCount, null, null);

                break;
            }
            case UIRewardType.Lifes:
            {
                rewardText.text = string.Format(LocalizationUtils.GetPluralized("RewardText.Lifes", "Common", lifesCount), lifesCount);
                lifeSet.SetActive(true);

                break;
            }
            case UIRewardType.Facebook:
            {
                rewardText.text = string.Format(Language.Get("RewardText.Facebook", "Common"), coinCount);
                facebookSet.SetActive(true);

                break;
            }
        }
    }

    private void Refresh()
    {
        lifeSet.SetActive(false);
        facebookSet.SetActive(false);
        coinsAddedSet.SetActive(false);

        titleText.text = string.Empty;
        rewardText.text = string.Empty;
    }

    private bool isReceiving;

    public void OnContinueButtonClick()
    {
        if (_rewardType == UIRewardType.Coins)
        {
            if (isReceiving)
            {
                return;
            }

            if (IsWindowCompletelyOpen())
            {
                isReceiving = true;

                UIGameWindow window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
                if (window != null)
                {
                    window.RewardAnimation.PlayRewardAnimation(_coinReward, startPointOfCoinAnim, () =>
                    {
                        isReceiving = false;
                        CloseWindow();
                    }, false);
                }
                else
                {
                    isReceiving = false;
                    CloseWindow();
                }
            }
        }
        else
        {
            CloseWindow();
        }
    }

    public override void CloseWindow()
    {
        if (_callback != null)
        {
            _callback(new PopupCallbackParameters
            {
                CallbackType = PopupCallbackType.Accepted
            });
            _callback = null;
        }

        base.CloseWindow();

        UIGameWindow window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        if (window != null)
        {
            window.RewardAnimation.KillRewardAnimation();
        }
        UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs
        {
            eventType = UIEventType.CoinsUpdated,
            NewValue = GameController.Instance.GetCoins()
        });
    }
}
