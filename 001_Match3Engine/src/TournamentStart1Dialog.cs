/*
 * Opens the tournament tutorial level. Opening hides the HUD and reports screen "tour_start_1" and
 * sequence step 2. The start button registers a callback, prepares FUE level 50001 with it, then
 * closes the dialog and starts the match-3 scene. The callback acts only when res is true: it sets
 * the TournamentLevelCompleted flag, credits the event's fueReward rewards and tracks them.
 */
using Assets.Scripts.Core;

public class TournamentStart1Dialog : BaseDialog
{
    protected override void OnOpen(params object[] param)
    {
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideHUD();
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackTournamentScreen("tour_start_1");
            MonoSingleton<AnalyticsController>.Instance.TrackTournamentTutorialSequence(2);
        }
    }
    
    public override void Close()
    {
        base.Close();
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD();
    }

    public void OnStartButtonClick()
    {
        OnAcceptButtonClick();

        // PrepareLevel runs before Close and TryStartMatch3, so the level is set up before the
        // scene start is requested.
        GameManager.Match3Module.PrepareLevel(50001, Match3Engine.Match3Type.FUE, (res) =>
        {
            if (res)
            {
                MonoSingleton<StorageController>.Instance.Progress.AddFUEFlags(ProgressData.FUEFlags.TournamentLevelCompleted);
                TournamentEventItem tournamentItem = MonoSingleton<GameController>.Instance.SpecialEvents.GetFirstItem<TournamentEventItem>();
                // The completion flag is already stored when this return is taken, so it is kept
                // even without a tournament event.
                if (tournamentItem == null) return;
                var fueReward = tournamentItem.GetPart<TournamentPart>().fueReward;
                RewardsList rewardsList = new RewardsList(fueReward.rewards);
                rewardsList.ReceiveAllRewards();

                if (MonoSingleton<AnalyticsController>.HasInstance)
                {
                    // The interpolation always yields "tournament_fue".
                    var tournamentKey = $"tournament_{"fue"}";
                    MonoSingleton<AnalyticsController>.Instance.TrackReward(rewardsList, tournamentKey, "location");
                }
                print("FUETournamentResultDialog");
            }
        });
        
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD();
        Close();
        MonoSingleton<SceneLoader>.Instance.TryStartMatch3();
    }
}
