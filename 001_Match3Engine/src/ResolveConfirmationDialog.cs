/*
 * Fills a dialog with a save's level and coins: OnOpen casts its first parameter to SavesMainData
 * and hands it to SetData, which formats each value into a localized template.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class ResolveConfirmationDialog: BaseDialog
{
    [SerializeField]
    private string _levelTextKey;
    [SerializeField]
    private string _coinsTextKey;
    [SerializeField]
    private TMP_Text _levelTextElement;
    [SerializeField]
    private TMP_Text _coinsTextElement;

    protected override void OnOpen(params object[] param)
    {
        SavesMainData savesMainData = (SavesMainData)param[0];
        SetData(savesMainData);
    }

    public void SetData(SavesMainData md)
    {
        // Each template's {0} placeholder receives the number.
        _levelTextElement.text = String.Format(Language.Get(_levelTextKey, "Predefined"), md.level);
        _coinsTextElement.text = String.Format(Language.Get(_coinsTextKey, "Predefined"), md.coins);
    }
}
