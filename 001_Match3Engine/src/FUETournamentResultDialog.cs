/*
 * Shows the tournament reward screen: opening it finds the first tournament event, builds a
 * RewardsList from its fueReward rewards and credits them all at once. It also plays a win jingle
 * over paused game music and reports tutorial step 0. GetReward hands the stored list to the
 * reward element, along with Close and a roulette check. Close restores the HUD, runs the list's
 * post actions and reports step 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class FUETournamentResultDialog : BaseDialog
{
    [SerializeField] private UITournamentReward _rewardElement;
    private bool _isCheckRewards;
    [SerializeField] private RewardsList _rewardsList;
    protected override void OnOpen(params object[] param)
    {
        TournamentEventItem tournamentItem = MonoSingleton<GameController>.Instance.SpecialEvents.GetFirstItem<TournamentEventItem>();
        // With no tournament event the rest is skipped: no list is stored, no jingle plays,
        // _isCheckRewards is not reset and no analytics are sent.
        if (tournamentItem == null) return;
        var fueReward = tournamentItem.GetPart<TournamentPart>().fueReward;
        RewardsList rewardsList = new RewardsList(fueReward.rewards);
        rewardsList.ReceiveAllRewards();
        // Reset on each opening so GetReward can act once per opening of the dialog.
        _isCheckRewards = false;
        _rewardsList = rewardsList;

        AudioClip sound = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<AudioClip>("audioresources", "win_jingle_v3");
        if (sound)
        {
            MonoSingleton<AudioManager>.Instance.gameMusic.Pause();
            MonoSingleton<AudioManager>.Instance.PlayUISound(sound);

            // Delaying by sound.length resumes the music once the jingle has played through.
            InvokeHelper.Invoke(() =>
            {
                MonoSingleton<AudioManager>.Instance.gameMusic.Play();
            }, sound.length);
        }

        _rewardElement.Idle();

        if (MonoSingleton<AnalyticsController>.HasInstance)
            MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent(nameId, 0);
    }
    
    public override void Close()
    {
        base.Close();
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD();
        // The null-conditional skips post actions when no list was stored.
        _rewardsList?.InvokeAllPostActions();
        if (MonoSingleton<AnalyticsController>.HasInstance)
            MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent(nameId, 1);
    }

    public void GetReward()
    {
        // Repeated clicks after the first are ignored until OnOpen resets the flag.
        if(_isCheckRewards) return;
        _isCheckRewards = true;

        if (_rewardsList == null)
        {
            Close();
            return;
        }

        // When the element calls Close and the roulette callback is up to it; the roulette window
        // opens only if the list holds a RouletteSpinReward.
        _rewardElement.SetReward(_rewardsList, Close, () =>
        {
            var roulette = _rewardsList.GetRewardByType<RouletteSpinReward>();
            if (roulette != null)
            {
                MonoSingleton<GameController>.Instance.Roulette.ShowRouletteWindow(roulette.RouletteId);
            }
        }, "OpenBox");
    }
}
