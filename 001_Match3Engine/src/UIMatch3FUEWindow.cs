/*
 * Drives a tutorial dialog whose speaking character stands on the left or right, or is hidden when
 * the text is centered. Opening brings the window to the front and blocks the escape button, and
 * closing lifts that block. ChangeAliceSide chooses which of three text fields textElement points
 * at, so it must run before ShowTextBox writes localized text there. The close buttons fire
 * one-shot onComplete and onClose callbacks, and a screen tap finishes the current step of the
 * running tutorial controller.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Match3Engine;
using Match3Engine.FUE;
using TMPro;

[UIWindow("Match3FUE", false, UILayer.LowerWindow, "Match3Game")]
public class UIMatch3FUEWindow : UIBaseWindow
{
    // common fue dialog box
    public RectTransform textPanel;                             
    /// <summary>
    /// Not serialized, so it is never assigned from the Inspector; in this class only
    /// ChangeAliceSide sets it.
    /// </summary>
    [NonSerialized]
    public TMP_Text textElement;

    public Transform root;
    public UIFUEMaskController mask;
    public UITweenMoveAnimation tween;

    public UnityAction onClose;
    public UnityAction onComplete;


    // characters
    public GameObject leftAlice;
    public GameObject rightAlice;

    [SerializeField] private TMP_Text _centerText;
    [SerializeField] private TMP_Text _leftText;
    [SerializeField] private TMP_Text _rightText;
    [SerializeField] private GameObject _continueB;

    public override void OpenWindow()
    {
        base.OpenWindow();
        BringToTheForeground();
        UIMainController.Instance.BlockEscapeButton = true;
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        UIMainController.Instance.BlockEscapeButton = false;
    }

    public void CloseWindowButtonAction()
    {
        // Invokes and clears onClose, so it fires at most once per assignment; this method does
        // not close the window.
        EventHelper.SafeCall(onClose);
        onClose = null;
    }

    public void CloseWindowByButton()
    {
        // onComplete runs before onClose, and each is cleared after its call.
        EventHelper.SafeCall(onComplete);
        onComplete = null;

        CloseWindowButtonAction();
    }

    public void ShowTextBox(string localizationTextKey)
    {
        textPanel.gameObject.SetActive(true);
        textElement.text = Language.Get(localizationTextKey, "FUE");
    }

    public void HideTextBox()
    {
        textPanel.gameObject.SetActive(false);
    }

    public void SetContinueButton(bool status)
    {
        _continueB.SetActive(status);
    }

    // experemental method, that allows players to continue FUE by tapping on screen
    public void TapToContinue()
    {
        Match3Engine.FUEController fueController = Match3Engine.FUEController.fueInProgress;
        // Does nothing when no tutorial is in progress.
        if (fueController != null)
        {
            fueController.action.FinishStep();
        }
    }

    public void ChangeAliceSide(int side)
    {
        // only center case
        if(side == 0)
        {
            leftAlice.SetActive(false);
            rightAlice.SetActive(false);

            _centerText.gameObject.SetActive(true);
            textElement = _centerText;
            return;
        }

        // Any side other than 0 or 1 counts as right; for example, 2 shows the right character and
        // the right text field.
        bool left = side == 1;
        leftAlice.SetActive(left);
        rightAlice.SetActive(!left);

        _centerText.gameObject.SetActive(false);
        textElement = left ? _leftText : _rightText;
    }
}
