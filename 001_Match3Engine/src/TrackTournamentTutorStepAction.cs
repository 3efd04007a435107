/*
 * Action that reports a tournament tutorial step to analytics when the analytics controller
 * exists, then finishes.
 */
using UnityEngine;

public class TrackTournamentTutorStepAction : ScActionBase
{
    public int stepId;

    public override void Start()
    {
        base.Start();

        if (AnalyticsController.HasInstance)
        {
            AnalyticsController.Instance.TrackTournamentTutorialSequence(stepId);
        }

        Finish();
    }
}
