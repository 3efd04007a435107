/*
 * A dialog's reward animation played in the level-complete dialog's queue (CompleteLevelAnimationQueue):
 * its key and priority, whether it has a reward to show, its open and reward animations, the action
 * to call when it is done, and its dialog, which the queue may close.
 */
using System;

public interface IDialogRewardAnimation
{
    string GetKey();
    int GetPriority();
    string GetDialogId();
    bool IsRewardAvailable();
    bool CanClose();
    void Close();
    void PlayOpenAnimation();
    void PlayRewardAnimation();
    void SetOnCompleteAction(Action onComplete);
}
