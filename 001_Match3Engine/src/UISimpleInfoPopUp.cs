/*
 * Match-3 info popup that shows localized text formatted with a minimum level and locks board
 * input while open. SetData must run before OpenWindow.
 */
using Match3Engine;
using TMPro;
using UnityEngine;

public class UISimpleInfoPopUp : UIBaseWindow
{
    public TextMeshProUGUI infoText;

    private int _minLevel;
    private string _overviewKey;

    public void SetData(int level, string overviewKey)
    {
        _minLevel = level;
        _overviewKey = overviewKey;
    }

    public override void OpenWindow()
    {
        // Does not open once the level is complete or finished, so input is not locked in that
        // case.
        if (SessionAssistant.logic.IsComplete || SessionAssistant.logic.IsFinished)
        {
            return;
        }

        base.OpenWindow();

        MonoSingleton<ControlAssistant>.Instance.LockInput();
        infoText.text = string.Format(Language.Get(_overviewKey, "Match3"), _minLevel);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        MonoSingleton<ControlAssistant>.Instance.UnlockInput();
    }
}
