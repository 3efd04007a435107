/*
 * Fills the info text with a localized "Match3" template formatted with the booster's minimum
 * Match3 level.
 */
using TMPro;
using UnityEngine;

public class UIBoosterInfoPopup : UIBaseWindow
{
    [SerializeField] private TMP_Text _infoText;
    [SerializeField] private string _textKey;

    public void ShowBoosterUnavailable(BoosterType boosterType)
    {
        _infoText.text = string.Format(Language.Get(_textKey, "Match3"),
                                       ResourceManager.GetGameSettings().GetBoosterMinMatch3Level(boosterType));
    }
}
