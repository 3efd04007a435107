/// <summary>
/// Contract for a bubble that handles a button click and its own action.
/// </summary>
public interface IBubble
{
    void OnButtonClick();
    void OnBubbleAction();
}
