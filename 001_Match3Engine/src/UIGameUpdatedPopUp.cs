/*
 * Rewards the player once for updating the game. The button shows the configured coin amount, or
 * Ok with no coin image when the amount is zero. Claiming clears the pending-update flag, adds the
 * coins and closes the popup after the coin animation.
 */
using TMPro;
using UnityEngine;

public class UIGameUpdatedPopUp : UIBaseWindow
{
    [SerializeField] private GameObject _coinImageGO;
    [SerializeField] private RectTransform _startPointOfCoinAnim;
    
    public TextMeshProUGUI rewardCoins;
    private bool _canClickButRew;

    public override void OpenWindow()
    {
        base.OpenWindow();
        var showingRev = ResourceManager.GetGameSettings().rewardForUpdateGame;
        bool isShowRevardImage = showingRev > 0;
        rewardCoins.text = isShowRevardImage == false ? "Ok" : showingRev.ToString();
        _coinImageGO.SetActive(isShowRevardImage);
        _canClickButRew = true;
    }

    public override void TryCloseWindowByEscapeButton()
    {
        // Escape claims the reward instead of closing without it.
        GetRewardForUpdateGame();
    }

    public void GetRewardForUpdateGame()
    {
        // Blocks repeat claims while the animation runs; OpenWindow re-enables the button.
        if (_canClickButRew)
        {
            _canClickButRew = false;
            var reward = ResourceManager.GetGameSettings().rewardForUpdateGame;
            MonoSingleton<GameController>.Instance.GetProgress().GetRewardForUpdate = false;
            MonoSingleton<GameController>.Instance.AddCoins(reward, false, false);

            // Zero rewards are still added and animated but not tracked.
            if(MonoSingleton<AnalyticsController>.HasInstance && reward > 0)
            {
                MonoSingleton<AnalyticsController>.Instance.TrackCoinsEarned(reward, "reward_for_update", "location");
            }

            var coinReward = new CoinsReward(reward);
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").RewardAnimation.
              PlayRewardAnimation(coinReward, _startPointOfCoinAnim, CloseWindow);
        }
    }
}
