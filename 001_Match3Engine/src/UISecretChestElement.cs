/*
 * Shop element for one roulette. It labels the price and play button from the roulette's product,
 * shows a free-spin count when a free spin is available or a gift text in gift mode, and opens the
 * roulette or its info popup. SetData must run before the other methods, because they read the
 * stored roulette.
 */
using Assets.Scripts._4_UI.Windows;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class UISecretChestElement : MonoBehaviour
{
    [SerializeField] private string _rouletteId;
    [SerializeField] private Animation _anim;
    [SerializeField] private float _delay;
    [SerializeField] private UnityEngine.UI.Button _button;
    [SerializeField] private TMP_Text _playButtonT;
    [SerializeField] private TMP_Text _priceTextElement;
    [SerializeField] private string _textKeyGift;

    private Roulette _roulette;

    private void OnEnable()
    {
        // The intro animation starts after _delay on each enable, but only if an Animation is
        // assigned.
        InvokeHelper.Invoke(() =>
        {
            if (_anim != null) _anim.Play();

        }, _delay);

    }

    public string GetRouletteId()
    {
        return _rouletteId;
    }

    public void SetData(Roulette roulette, string playKey, string getKey, string availKey)
    {
        _roulette = roulette;

        IAPProduct product = _roulette.GetIAPProduct();
        // Without a product, the price and button texts are left as they were.
        if (product != null)
        {
            RouletteSystem rouletteSystem = MonoSingleton<GameController>.Instance.Roulette;
            if (!rouletteSystem.IsFreeSpin(_roulette))
            {
                _priceTextElement.text = $"{product.GetPrice()} {product.GetCurrency()}";
                _playButtonT.text = Language.Get(playKey, "Common");
            }
            else
            {
                // The availKey text is a format string whose {0} receives the free-spin count.
                _priceTextElement.text = string.Format(Language.Get(availKey, "Common"), rouletteSystem.GetFreeSpinsCount(_roulette));
                _playButtonT.text = Language.Get(getKey, "Common");
            }
        }
    }

    public void SetGiftMode()
    {
        // Overrides only the price text; when no gift is available, the text from SetData stays.
        bool hasSpins = MonoSingleton<GameController>.Instance.Roulette.IsGiftAvailable(_roulette);
        if (hasSpins)
        {
            _priceTextElement.text = Language.Get(_textKeyGift, "Common");
        }
    }

    public void OnPlayButtonClick()
    {
        OpenRoulettePopup();
    }

    public void OnPlayButtonClickWithGift()
    {
        OpenRoulettePopup(true);
    }

    public void OnInfoButtonClick()
    {
        UIInformationPopup window = UIMainController.Instance.GetWindow<UIInformationPopup>("InformationPopup");
        window.Initialize(_roulette.InfoAssetId, null);
        window.OpenPopup(x => { });
    }

    public UnityEngine.UI.Button GetButton()
    {
        return _button;
    }

    private void OpenRoulettePopup(bool useGift = false)
    {
        // The bank popup is closed first, and the roulette window receives its data after it
        // opens.
        UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup").CloseWindow();

        UIRouletteWindow rouletteWindow =
            UIMainController.Instance.GetWindow<UIRouletteWindow>("Roulette");
        rouletteWindow.OpenWindow();
        rouletteWindow.SetData(_roulette, useGift);
    }
}
