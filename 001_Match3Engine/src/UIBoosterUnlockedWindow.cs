/*
 * Announces a newly unlocked booster. SetData swaps in the booster's icon prefab, loaded from a
 * path built from the enum name, and returns the window so the caller can chain OpenPopup. If an
 * AnalyticsController exists, tutorial analytics get a custom event with the lowercased booster
 * name: 0 when the window is filled and 1 when it closes.
 */
using UnityEngine;

public class UIBoosterUnlockedWindow : UIPopupWindow
{
    public RectTransform BoosterContainer;

    private BoosterType _boosterType;
    private RectTransform _boosterIcon;

    /// <summary>
    /// Заполняет окно
    /// </summary>
    public UIPopupWindow SetData(BoosterType boosterType)
    {
        _boosterType = boosterType;

        // Only one icon is kept, so refilling the window destroys the previous icon first.
        if (_boosterIcon != null)
        {
            Destroy(_boosterIcon.gameObject);
        }

        _boosterIcon = Instantiate(ResourceManager.GetResource<RectTransform>("UI/Match3/Boosters/" + boosterType, string.Empty));
        _boosterIcon.SetParent(BoosterContainer, false);

        if (MonoSingleton<AnalyticsController>.HasInstance)
            MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent(_boosterType.ToString().ToLower(), 0);

        return this;
    }
    
    public void OnContinueButtonClick()
    {
        CloseWindow(new PopupCallbackParameters
        {
            CallbackType = PopupCallbackType.Accepted
        });
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        if (MonoSingleton<AnalyticsController>.HasInstance)
            MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent(_boosterType.ToString().ToLower(), 1);
    }
}
