/*
 * Buy-booster row that fills the title, image, count and price text and wires the click handler.
 * Init runs view, price and button setup in that order through virtual steps that subclasses can
 * replace.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBuyBoosterElement : MonoBehaviour
{
    [SerializeField] protected TMPro.TMP_Text _titleText;
    [SerializeField] protected TMPro.TMP_Text _countText;
    [SerializeField] protected TMPro.TMP_Text _priceText;
    [SerializeField] protected Image _boosterImage;
    [SerializeField] protected Button _button;

    public virtual void Init(BuyBoosterViewData viewData, IBuyBoosterData priceData, UnityAction onClick)
    {
        InitView(viewData);
        InitPrice(priceData);
        InitButton(onClick);
    }

    protected virtual void InitView(BuyBoosterViewData viewData)
    {
        _titleText.text = Language.Get(viewData.localizationKey, viewData.sheetTitle);

        _boosterImage.sprite = viewData.singleSprite.GetSource();
    }

    protected virtual void InitPrice(IBuyBoosterData priceData)
    {
        _countText.text = priceData.GetCountText();
        _priceText.text = priceData.GetPriceText();
    }

    protected virtual void InitButton(UnityAction onClick)
    {
        // AddListener keeps earlier listeners, so calling Init again on the same element makes one
        // click invoke every registered handler.
        _button.onClick.AddListener(onClick);
    }
}
