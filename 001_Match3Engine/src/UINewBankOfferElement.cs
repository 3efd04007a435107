/*
 * Base view for one bank offer card. It fills title, description, button and price texts from a
 * SpecialOffer and its SpecialOfferSO, toggles the discount and timer widgets, and builds one
 * reward widget per non-coin reward from the "uibundle" asset bundle. Initialize must run before
 * any update, because every update reads both references. Rebinding the same offer only refreshes
 * texts and percent, keeping the existing reward widgets and rewriting their texts through stored
 * indices. A different offer runs the full virtual UpdateElements, which subclasses extend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class UINewBankOfferElement : MonoBehaviour
{
    [SerializeField]
    TMP_Text _titleTextElement;

    [SerializeField]
    TMP_Text _descriptionTextElement;

    [SerializeField]
    TMP_Text _buttonTextElement;

    [SerializeField]
    GameObject _oldPriceElement;
    [SerializeField]
    TMP_Text _oldPriceTextElement;
    [SerializeField]
    TMP_Text _newPriceTextElement;

    [SerializeField]
    GameObject _percentRoot;
    [SerializeField]
    TMP_Text _percentTextElement1;
    [SerializeField]
    TMP_Text _percentTextElement2;

    [SerializeField]
    UIAdvancedLayoutGroup _rewardsLayourGroup;
    [SerializeField]
    GameObject _timerElement;
    [SerializeField]
    UIUpdater _timerUpdater;
    [SerializeField]
    TMP_Text _timerTextElement;

    [SerializeField] UIThematicOfferVariants _thematicVariants;

    /// <summary>
    /// Parallel lists: entry i holds a spawned reward widget and the position of its reward among
    /// the offer's non-coin rewards. This lets texts be refreshed without rebuilding the widgets.
    /// </summary>
    List<UISpecialOfferReward> _layoutElements = new List<UISpecialOfferReward>();
    List<int> _layoutRewardIndices = new List<int>();

    public SpecialOffer SpecialOffer;
    protected SpecialOfferSO _specialOfferSO;


    public UINewBankOfferElement GetThematicPrefab()
    {
        return _thematicVariants.GetThematicPrefab();
    }

    public void OnBuyButtonClick()
    {
        SpecialOffer.Use();
    }

    public void Initialize(SpecialOffer specialOffer, SpecialOfferSO specialOfferSO)
    {
        if(SpecialOffer == specialOffer) {
            UpdateTexts();
            UpdatePercentElements();
        }
        else {
            SpecialOffer = specialOffer;
            _specialOfferSO = specialOfferSO;

            UpdateElements();
        }
    }

    public virtual void UpdateElements()
    {
        UpdateTexts();
        UpdatePercentElements();
        UpdateTimerElemets();
        UpdateRewardsElements();
    }

    void UpdateTexts()
    {
        _titleTextElement.text = _specialOfferSO.GetLocalizedTitleText();
        _descriptionTextElement.text = _specialOfferSO.GetLocalizedDescriptionText();
        _buttonTextElement.text = _specialOfferSO.GetLocalizedButtonText();

        _oldPriceTextElement.text = SpecialOffer.GetLocalizedOldPriceText();
        _newPriceTextElement.text = SpecialOffer.GetLocalizedNewPriceText();

        if(_oldPriceElement != null) {
            var storeOffer = SpecialOffer as StoreSpecialOffer;
            // A non-store offer always shows the old price. A store offer shows it only when its
            // USD price differs from the previous product's price.
            _oldPriceElement.SetActive(storeOffer == null || storeOffer.GetUSDPrice() != storeOffer.GetPreviousIAPProduct().PriceUSD);
        }

        if(_rewardsLayourGroup != null) {
            // Uses the same non-coin filter as UpdateRewardsElements, so the stored indices point
            // at the same rewards.
            var rewards = SpecialOffer.RewardsList.Rewards.Where(x => !(x is CoinsReward)).ToList();
            for(int i = 0; i < _layoutElements.Count; i++) {
                _layoutElements[i].SetText(rewards[_layoutRewardIndices[i]].GetUIText());
            }
        }
    }

    void UpdatePercentElements()
    {
        if(_percentRoot != null) {
            // The percent badge is shown only for a positive Percent, but both percent texts are
            // written either way.
            _percentRoot.SetActive(SpecialOffer.Percent > 0);
        }
        _percentTextElement1.text = SpecialOffer.GetPercentText();
        _percentTextElement2.text = _specialOfferSO.GetLocalizedPercentText();
    }

    void UpdateTimerElemets()
    {
        if(_timerElement != null) {
            if(SpecialOffer.IsTimedOffer()) {
                // The updater refreshes the countdown once per second. A non-timed offer stops the
                // updater and hides the timer.
                _timerUpdater.StartUpdater(UpdateTimerText, 1f);
                _timerElement.SetActive(true);
            }
            else {
                _timerUpdater.StopUpdater();
                _timerElement.SetActive(false);
            }
        }
    }

    void UpdateTimerText()
    {
        if(SpecialOffer.Expired) {
            return;
        }

        var remainderInSeconds = SpecialOffer.GetSecondsLeft();

        // Hours do not wrap at 24. For example, 90061 seconds gives TotalHours 25.01, floored to
        // 25, so the label reads 25:01:01. Negative remainders leave the previous text in place.
        if(remainderInSeconds >= 0) {
            TimeSpan timeSpan = new TimeSpan(0, 0, remainderInSeconds);

            int hours = (int)Math.Floor(timeSpan.TotalHours);

            _timerTextElement.text = string.Format("{0:00}:{1:00}:{2:00}", hours, timeSpan.Minutes, timeSpan.Seconds);
        }

    }

    void UpdateRewardsElements()
    {
        if(_rewardsLayourGroup != null) {
            int i;
            for(i = 0; i < _layoutElements.Count; i++) {
                // DestroyImmediate removes the old widgets at once, so they are no longer children
                // of the layout group when RebuildLayout runs.
                DestroyImmediate(_layoutElements[i].gameObject);
            }
            _layoutElements.Clear();
            _layoutRewardIndices.Clear();


            var rewards = SpecialOffer.RewardsList.Rewards.Where(x => !(x is CoinsReward)).ToList();
            foreach(var reward in rewards) {
                // The prefab name is the SO's template filled with the reward's prefab name. A
                // reward whose asset is missing from the bundle gets neither a widget nor an index
                // entry.
                string path = string.Format(_specialOfferSO.newRewardPrefabNameTemplate, reward.GetUIPrefabNameSpecialOffers());
                var go = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<GameObject>("uibundle", path, true);
                if(go == null) {
                    continue;
                }

                var newGo = Instantiate(go, _rewardsLayourGroup.transform, false);
                if(newGo != null) {
                    var uiReward = newGo.GetComponent<UISpecialOfferReward>();
                    AssetReferenceUtils.LoadAssets(uiReward.gameObject);
                    uiReward.SetText(reward.GetUIText());

                    _layoutElements.Add(uiReward);
                    // Records the position in the filtered list rather than the widget count, so
                    // skipped rewards do not shift the mapping of later ones.
                    _layoutRewardIndices.Add(rewards.IndexOf(reward));
                }
            }
            _rewardsLayourGroup.RebuildLayout();
        }
    }
}
