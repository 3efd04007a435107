/*
 * A pre-level match3 window that hands the building and refreshing of its content to a
 * ScriptableObject implementation. Each public open entry point picks a WindowType.
 * OpenWindowWithBehaviour then runs InitUI, CreateMatch3Window and UpdateWindow on that object
 * before the base window opens. Booster requests and updates go to the inherited
 * _buyBoostersPanel.
 */
using DG.Tweening;
using Match3Engine;
using Match3Engine.ViewMatch3;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIMatch3LevelWindow : UIPreLevelWindow
{
    [SerializeField] private TMP_Text _titleTextElement;
    
    [SerializeField] private RectTransform _levelTasksContainer;
    [SerializeField] private GameObject _levelTaskTemplate;
    
    [SerializeField] private TMP_Text _startButtonTextElement;
    [SerializeField] private GameObject _infinityImage;
    [ValidateAttribute(typeof(IMatch3Window))]
    [SerializeField] private ScriptableObject UIMatch3LevelWindowImpl;

    public override void OpenWindow()
    {
        OpenWindowWithBehaviour(WindowType.Default);
    }

    public void OpenWindowSequence()
    {
        OpenWindowWithBehaviour(WindowType.Sequnce);
    }

    public void OpenWindowTournamentSequence()
    {
        OpenWindowWithBehaviour(WindowType.TournamentSequence);
    }

    public void OpenEventWindow()
    {
        OpenWindowWithBehaviour(WindowType.Event);
    }

    /// <summary>
    /// Lets the implementation react to closing before the base window closes.
    /// </summary>
    public override void CloseWindow()
    {
        (UIMatch3LevelWindowImpl as UIMatch3LevelWindowImpl).OnWindowClose();
        base.CloseWindow();
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        switch (args.eventType)
        {
            case UIEventType.BoostersUpdated:
                _buyBoostersPanel.UpdateBoosters();
                break;
        }
    }

    private void OpenWindowWithBehaviour(WindowType type)
    {
        // The serialized object must be a UIMatch3LevelWindowImpl; with any other type the cast
        // yields null and the calls below throw.
        UIMatch3LevelWindowImpl script = (UIMatch3LevelWindowImpl as UIMatch3LevelWindowImpl);
        script.InitUI(type);
        script.CreateMatch3Window(_levelTaskTemplate, _levelTasksContainer);
        script.UpdateWindow(_buyBoostersPanel, _startButtonTextElement, _titleTextElement, _infinityImage);
        base.OpenWindow();
    }
    
    public void OnBoosterButtonClick(BoosterType type, bool buy = false)
    {
        _buyBoostersPanel.OnBoosterButtonClick(type, buy);
    }

    public void SetСomplexityElementVisible(bool visible)
    {
        _complexityStarElement.SetActive(visible);
    }

    /// <summary>
    /// Calls the base close directly, so the implementation's OnWindowClose is not run on this
    /// path.
    /// </summary>
    public void StartLevel()
    {
        base.CloseWindow();
    }

    public UIBoosterElement GetBoosterElement(BoosterType type)
    {
        return _buyBoostersPanel.GetBoosterElementByType(type);
    }

    private void StartLevelDelayed()
    {
        MonoSingleton<HUDController>.Instance.ShowHUD();
        FieldCamera.Instance.ShowField(null);
    }
}
