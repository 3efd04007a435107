/*
 * Hears when a queue of dialog reward animations starts playing and when it is done.
 */
public interface IDialogRewardAnimationQueueHandler
{
    void OnAnimationQueueStart();
    void OnAnimationQueueComplete();
}
