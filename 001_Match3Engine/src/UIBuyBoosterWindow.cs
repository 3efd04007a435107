/*
 * Lets the player choose how many of one booster to buy, from 1 to 99, and shows the total price
 * as amount times coins per booster. The choice reaches the caller through the popup callback:
 * Accepted with the amount in CustomData, or Denied. Input stays locked from OpenWindow until
 * CloseWindow.
 */
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIBuyBoosterWindow : UIPopupWindow
{
    public RectTransform BoosterContainer;
    public TMP_Text CoinsCount;
    public Button addB;
    public Button substractB;

    [SerializeField] private TMP_Text _counterTextElement = null;
    private BoosterType _currBooster;
    private int _currentAmount;
    private int _coinsPerBooster;

    /// <summary>
    /// For example, 3 boosters at 50 coins each show 150.
    /// </summary>
    private int TotalPrice => _currentAmount * _coinsPerBooster;

    public override void OpenWindow()
    {
        base.OpenWindow();
        BringToTheForeground();
        ControlAssistant.Instance.LockInput();
    }

    /// <summary>
    /// Заполняет окно
    /// </summary>
    public UIPopupWindow SetData(BoosterType boosterType, int coins)
    {
        _currBooster = boosterType;
        _currentAmount = 1;
        _coinsPerBooster = coins;
        foreach (Transform tr in BoosterContainer)
        {
            Destroy(tr.gameObject);
        }

        var BoosterIcon = Instantiate(ResourceManager.GetResource<RectTransform>("UI/Match3/Boosters/" + _currBooster, string.Empty));
        BoosterIcon.SetParent(BoosterContainer, false);


        UpdateTexts();

        // Listeners are added on every SetData call and removed only by CloseWindow or
        // RefreshCount. Each fill must therefore follow one of those calls, or a single click
        // would change the amount more than once.
        addB.onClick.AddListener(AddBooster);
        substractB.onClick.AddListener(SubstractBooster);

        return this;
    }

    public void AddBooster()
    {
        // Clamping keeps the amount in 1..99: add at 99 leaves 99, and subtract at 1 leaves 1.
        _currentAmount = Mathf.Clamp(_currentAmount + 1, 1, 99);
        UpdateTexts();
    }

    public void SubstractBooster()
    {
        _currentAmount = Mathf.Clamp(_currentAmount - 1, 1, 99);
        UpdateTexts();
    }

    public void ButtonBuyAction()
    {
        CloseWindow(new PopupCallbackParameters
        {
            CallbackType = PopupCallbackType.Accepted,
            CustomData = _currentAmount
        });
    }

    public void ButtonCloseAction()
    {
        CloseWindow(new PopupCallbackParameters
        {
            CallbackType = PopupCallbackType.Denied
        });
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        ControlAssistant.Instance.UnlockInput();
        RemoveButsListener();
    }

    private void UpdateTexts()
    {
        CoinsCount.text = TotalPrice.ToString();
        _counterTextElement.text = _currentAmount.ToString();
    }

    /// <summary>
    /// Resets the amount to 1 and also drops the button listeners, so the add and subtract buttons
    /// do nothing until SetData runs again.
    /// </summary>
    public void RefreshCount()
    {
        _currentAmount = 1;
        UpdateTexts();
        RemoveButsListener();
    }

    private void RemoveButsListener()
    {
        addB.onClick.RemoveAllListeners();
        substractB.onClick.RemoveAllListeners();
    }
}
