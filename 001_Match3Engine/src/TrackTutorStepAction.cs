/*
 * Action that sends a tutorial step id to analytics if its controller exists, then finishes.
 */
using UnityEngine;

public class TrackTutorStepAction : ScActionBase
{
    public int stepId;

    public override void Start()
    {
        base.Start();

        if (AnalyticsController.HasInstance)
        {
            AnalyticsController.Instance.SendTutorialSequence(stepId);
        }

        Finish();
    }
}
