/*
 * Shows a map icon over a building that toggles the building's interior view, and the icon is
 * visible only while all of the building's conditions hold. Init must run first to fetch the
 * Button and set the starting sprite. AttachToBuilding must run before UpdateStatus, since it
 * supplies the anchor point and the condition list. The open flag lives here and is pushed to the
 * building on every change.
 */
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using UnityEngine;
using UnityEngine.UI;

public class BuildingInteriorIcon : UIMapAttachedElement
{
    [SerializeField] private AssetBundleSprite _openImage;
    [SerializeField] private AssetBundleSprite _closeImage;
    [SerializeField] private Image _icon;
    private Button _button;
    private List<ConditionNode> Conditions;
    private bool _isOpen;
    public BuildingContainer ParentBuilding;
    /// <summary>
    /// Set after the first attempt, so the first-use hint for this icon is requested at most once
    /// per instance.
    /// </summary>
    private bool _fueWasShown;
    public float ScaleMultiplier;
    public bool CanShow = true;

    public void Init(RectTransform rect)
    {
        _button = GetComponent<Button>();
        parentRectTransform = rect;
        ChangeIcon(_isOpen);
    }

    public void AttachToBuilding(BuildingContainer building)
    {
        ParentBuilding = building;
        SetTarget(ParentBuilding.IconAttachPoint.transform, default(Vector3));
        Conditions = ParentBuilding.ConditionsData.conditions;
    }

    public void OnIconClick()
    {
        _isOpen = !_isOpen;
        ChangeState(_isOpen);
    }
    
    public void ChangeState(bool status)
    {
        _isOpen = status;
        ChangeIcon(_isOpen);
        ParentBuilding.SwitchInteriorView(_isOpen);
    }

    private void ChangeIcon(bool status)
    {
        _icon.sprite = status ? _openImage.GetSource() : _closeImage.GetSource();
    }

    public bool CheckConditions()
    {
        // Every node is updated before any is read, so the result reflects current state; an empty
        // list counts as met.
        Conditions.ForEach(x => x.Update());
        bool result = Conditions.TrueForAll(x => x.GetState());
        return result;
    }

    public void UpdateStatus(bool showFUE = false)
    {
        // When CanShow is false the icon keeps whatever visibility it already had.
        if (!CanShow)
        {
            return;
        }
        bool conditionsState = CheckConditions();
        SetActive(conditionsState);
        if (conditionsState)
        {
            if(showFUE)
                TryShowIconFue();
        }
    }

    public void SetActive(bool status)
    {
        var color = _icon.color;
        // Hiding uses zero alpha and turns off clicks and raycasts, so the GameObject itself stays
        // active.
        color.a = status ? 1 : 0;
        _icon.color = color;
        _button.interactable = status;
        _icon.raycastTarget = status;
    }

    public void TryShowIconFue()
    {
        if (!_fueWasShown)
        {
            GameController.Instance.FUE.TryShowFUEConditionsByName("dc_inter_icon", true, null);
            _fueWasShown = true;
        }
    }

    protected override void UpdateState()
    {
        base.UpdateState();
        UpdateScale(ScaleMultiplier);
    }
}
