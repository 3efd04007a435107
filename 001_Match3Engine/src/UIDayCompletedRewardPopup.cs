/// <summary>
/// Multi-reward popup for a completed day that hides the game window's bottom elements while open
/// and shows them again on close.
/// </summary>
public class UIDayCompletedRewardPopup : UIMultiRewardPopup
{
    public override void OpenWindow()
    {
        base.OpenWindow();
        UIGameWindow window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        window.HideBottomElements(UIAnimationMode.Default);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        UIGameWindow window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        window.ShowBottomElements();
    }
}
