/*
 * Shows a combined offer by embedding each of its mini-packs as a child popup in its own grid.
 * Sold-out one-time packs are skipped when added and removed on each refresh. Opening and closing
 * pass from this popup to every child after its own. For timed offers a countdown runs once per
 * second, and the popup closes when the offer expires.
 */
using System.Collections.Generic;
using System.Linq;
using ControlledLayout;
using TMPro;
using UnityEngine;

public class UICombinedSpecialOfferPopup : UIBaseSpecialOfferPopup
{
    /// <summary>
    /// Hours, minutes and seconds, two digits each. Hours may go past 24.
    /// </summary>
    [SerializeField] private string _timerTemplate = "{0:00}:{1:00}:{2:00}";
    public GameObject      _timerElement;
    public UIUpdater       _timerUpdater;
    public TMP_Text        _timerTextElement;
    public UIControlledGrid packsLayout;

    private List<UIBaseSpecialOfferPopup> allPacks = new List<UIBaseSpecialOfferPopup>();

    #region Methods

    public override void Init(ISpecialOffer specialOffer, SpecialOfferSO specialOfferSO)
    {
        base.Init(specialOffer, specialOfferSO);

        if (packsLayout != null)
        {
            // Assumes the offer and SO are the combined types. Mini-pack i is paired with
            // GetPackSO(i).
            var combined   = _specialOffer as CombinedSpecialOffer;
            var combinedSO = _specialOfferSO as CombinedSpecialOfferSO;
            
            for (int i = 0, n = combined.miniPacks.Length; i < n; i++)
            {
                var pack = combined.miniPacks[i];

                // A pack is skipped only when it is both sold out and a one-time purchase.
                if (pack.IsSoldOut() && pack.OneTimePurchase) continue;

                var packPopup = combinedSO.GetPackSO(i).GetSpecialOfferPopup(pack);
                AddPack(packPopup);

                // Inactive pack popups are opened so they appear in the grid.
                if (!packPopup.gameObject.activeSelf)
                {
                    packPopup.OpenPopup();
                }
            }
        }

        UpdatePacks();
    }

    public override void OpenWindow(ISpecialOffer specialOffer, SpecialOfferSO specialOfferSO)
    {
        base.OpenWindow(specialOffer, specialOfferSO);
        for (var index = 0; index < allPacks.Count(); index++)
        {
            allPacks[index].OpenWindow();
        }
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        for (var index = 0; index < allPacks.Count(); index++)
        {
            allPacks[index].CloseWindow();
        }
    }

    public override void UpdateElements()
    {
        base.UpdateElements();
        UpdatePacks();
        UpdateTimerElemets();
    }

    public void UpdatePacks()
    {
        // Walks backwards so that RemovePack's list removal does not skip the next entry.
        for (var i = allPacks.Count() - 1; i >= 0; i--)
        {
            var pack = allPacks[i]._specialOffer as SpecialOfferMiniPack;
            if (pack != null && pack.OneTimePurchase && pack.IsSoldOut())
            {
                RemovePack(allPacks[i]);
            }
        }

        // After the grid, each child implementing IWithLayout recalculates its own layout.
        if (packsLayout)
        {
            packsLayout.CalculateLayout();
            foreach (var withLayout in allPacks)
            {
                if (withLayout is ControlledLayout.IWithLayout)
                {
                    (withLayout as ControlledLayout.IWithLayout).CalculateLayout();
                }
            }
        }
    }

    public void AddPack(UIBaseSpecialOfferPopup pack)
    {
        // Added as a non-dependent child, then tracked here and placed in packsLayout at unit
        // scale.
        AddChildPopup(pack, dependent: false);
        allPacks.Add(pack);
        packsLayout.AddChild(pack.transform as RectTransform);
        pack.transform.SetParent(packsLayout.transform);
        pack.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The pack leaves allPacks and the grid's rectChildren and is closed, but its transform stays
    /// under packsLayout.
    /// </summary>
    public void RemovePack(UIBaseSpecialOfferPopup pack)
    {
        allPacks.Remove(pack);
        packsLayout.rectChildren.Remove(pack.transform as RectTransform);
        pack.CloseWindow();
    }

    #endregion

    #region Timer
    
    private void UpdateTimerElemets()
    {
        // With no timer element assigned, the timer is neither started nor stopped.
        if (_timerElement != null)
        {
            if (_specialOffer.IsTimedOffer())
            {
                _timerUpdater.StartUpdater(UpdateTimerText, 1f);
                _timerElement.SetActive(true);
            }
            else
            {
                _timerUpdater.StopUpdater();
                _timerElement.SetActive(false);
            }
        }
    }

    /// <summary>
    /// For example, 90061 seconds is 1 day 1:01:01. Floor of TotalHours is 25, so the label reads
    /// "25:01:01". Negative values leave the text unchanged.
    /// </summary>
    private void UpdateTimerText()
    {
        if (_specialOffer.Expired)
        {
            CloseWindow();
            return;
        }

        var secondsLeft = _specialOffer.GetSecondsLeft();
        if (secondsLeft >= 0)
        {
            var dateTime   = new System.TimeSpan(0, 0, secondsLeft);
            var totalHours = (int) System.Math.Floor(dateTime.TotalHours);
            _timerTextElement.text = string.Format(_timerTemplate, totalHours, dateTime.Minutes, dateTime.Seconds);
        }
    }

    #endregion
}
