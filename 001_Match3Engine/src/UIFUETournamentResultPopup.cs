/*
 * Shows the reward result of a tutorial tournament. Opening plays a win jingle over paused music
 * and reports tutorial step 0. Closing restores the HUD, runs the reward list's post actions and
 * reports step 1. SetData must be called before the popup closes, because CloseWindow uses the
 * stored reward list.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFUETournamentResultPopup : UISimplePopupWindow
{
    [SerializeField] private UITournamentReward _rewardElement;

    private bool _isCheckRewards;
    private RewardsList _rewardsList;

    public override void OpenWindow()
    {
        base.OpenWindow();
        var audio = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<AudioClip>("audioresources", "win_jingle_v3");
        if (audio)
        {
            MonoSingleton<AudioManager>.Instance.gameMusic.Pause();
            MonoSingleton<AudioManager>.Instance.PlayUISound(audio);
            // Resumes the game music once the jingle's length in seconds has passed.
            InvokeHelper.Invoke(delegate
            {
                MonoSingleton<AudioManager>.Instance.gameMusic.Play();
            }, audio.length);
        }

        _rewardElement.Idle();

        if(MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent(nameId, 0);
        }
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD();
        _rewardsList.InvokeAllPostActions();
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent(nameId, 1);
        }
    }

    public void SetData(RewardsList rl)
    {
        _isCheckRewards = false;
        _rewardsList = rl;
    }

    public void GetReward()
    {
        // Blocks repeat clicks; SetData clears the flag for the next use.
        if (_isCheckRewards) return;
        _isCheckRewards = true;
        // Closes the popup when the reward element finishes, and if the rewards include a roulette
        // spin, opens that roulette's window.
        _rewardElement.SetReward(_rewardsList, CloseWindow, () => 
        {
            var spinReward = _rewardsList.GetRewardByType<RouletteSpinReward>();
            if (spinReward != null)
            {
                MonoSingleton<GameController>.Instance.Roulette.ShowRouletteWindow(spinReward.RouletteId);
            }
        });
    }
}
