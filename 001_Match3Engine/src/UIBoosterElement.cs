/*
 * One booster of a pre-level window's booster panel (UIBuyBoostersPanel): how many the player has,
 * whether it is chosen for the level, locked until its level, and the element that sells it for coins
 * (UIBuyBoosterElement). A tap on it goes to the panel, which chooses the booster or buys it.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIBoosterElement : MonoBehaviour
{
    public BoosterType type;

    [SerializeField] private Button _button;
    [SerializeField] private TMP_Text _countText;
    [SerializeField] private GameObject _selectedMark;
    [SerializeField] private GameObject _lockMark;
    [SerializeField] private UIBuyBoosterElement _buyElement;

    public Button Button
    {
        get { return _button; }
    }

    public UIBuyBoosterElement BuyElement
    {
        get { return _buyElement; }
    }

    public void Init(Action<BoosterType> onClick)
    {
        _button.onClick.RemoveAllListeners();
        _button.onClick.AddListener(() => onClick(type));
    }

    public void SetState(int count, bool selected, bool locked)
    {
        _countText.text = count.ToString();
        _selectedMark.SetActive(selected && !locked);
        _lockMark.SetActive(locked);
        _button.interactable = !locked;
        // With none left the booster is offered for coins.
        _buyElement.gameObject.SetActive(count <= 0 && !locked);
    }
}
