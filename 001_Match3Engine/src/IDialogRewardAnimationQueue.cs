/*
 * A queue of dialog reward animations: those with a reward play first, by priority, then the open
 * animation of one without; its handlers hear when it starts and ends.
 */
public interface IDialogRewardAnimationQueue
{
    void AddAnimation(IDialogRewardAnimation animation);
    void AddAnimationQueueHandler(IDialogRewardAnimationQueueHandler handler);
    void StartQueue();
}
