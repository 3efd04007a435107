/*
 * Offers a rewarded ad: OnOpen stores the ad unit, location and source parameters from its
 * arguments, fills the text with the unit's coin amount, and OnYesButtonClick shows that ad at
 * that location and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class RewardedVideoDialog: BaseDialog
{
    [SerializeField]
    private string _textKey;
    [SerializeField]
    private TMP_Text _textElement;

    private IAdUnit _unit;
    private AdLocation _location;
    private SourceParameters _sourceParams;

    protected override void OnOpen(params object[] param)
    {
        _unit = (IAdUnit)param[0];
        _location = (AdLocation)param[1];
        _sourceParams = (SourceParameters)param[2];
        // A null unit leaves the text unchanged.
        if(_unit!=null)
        {
            UpdateTextElement();
        }
    }

    public void OnYesButtonClick()
    {
        MonoSingleton<GameController>.Instance.Ads.ShowAd(_unit, _location);
        Close();
    }
    
    private void UpdateTextElement()
    {
        _textElement.text = String.Format(Language.Get(_textKey,"Common"), _unit.GetCoinsAmount());
    }
}
