/*
 * Hides the HUD while it is open, reports screen "tour_start_2" and sequence step 8, and shows the
 * HUD again on Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentStart2Dialog : BaseDialog
{
    protected override void OnOpen(params object[] param)
    {
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideHUD();
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackTournamentScreen("tour_start_2");
            MonoSingleton<AnalyticsController>.Instance.TrackTournamentTutorialSequence(8);
        }
    }

    public override void Close()
    {
        base.Close();
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD();
    }

    public void OnStartButtonClick()
    {
        Debug.Log("Not implemented");
    }
}
