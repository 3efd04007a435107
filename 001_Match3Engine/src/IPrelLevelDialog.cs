/*
 * Dialog contract for opening windows, closing on Escape, getting booster elements, handling
 * booster clicks (buy defaults to false), hiding the field and exposing a name id.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Dialog.ReferenceSO;

public interface IPrelLevelDialog
{
    void OpenWindowWithBehaviour(WindowType type);

    void TryCloseWindowByEscapeButton();

    UIBoosterElement GetBoosterElement(BoosterType type);

    void OnBoosterButtonClick(BoosterType type, bool buy = false);

    void HideField();

    string NameId { get; }
}
