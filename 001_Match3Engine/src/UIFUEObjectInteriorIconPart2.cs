/*
 * Points a tutorial arrow at a building's interior icon during stage 0 and puts it away in stage
 * 1. Stage 0 looks up the game window, then finds the icon by the serialized building id. It
 * reparents the arrow under the icon and places it at the icon's position plus _arrowFixPos. Stage
 * 1 moves the arrow back under this object and deactivates it.
 */
using UnityEngine;

public class UIFUEObjectInteriorIconPart2 : UIRichFUEObject
{
    private UIGameWindow _gameUI;
    private BuildingInteriorIcon _interactionIcon;
    [SerializeField]
    private string _buildingId;
    [SerializeField]
    private Transform _arrowTr;
    [SerializeField]
    private Vector3 _arrowFixPos;

    public override void SwitchStage(int stageIndex)
    {
        base.SwitchStage(stageIndex);

        switch (stageIndex)
        {
            case 0:
                OnSwitchStage0();
                break;
            case 1:
                OnSwitchStage1();
                break;
        }
    }

    public void OnSwitchStage0()
    {
        _gameUI = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        // If the game window is missing, the arrow is left untouched and _interactionIcon keeps
        // its earlier value.
        if (_gameUI == null)
        {
            return;
        }

        _interactionIcon = _gameUI.iconsContainer.GetInteriorIcon(_buildingId);
        if (_interactionIcon != null)
        {
            // As a child of the icon, the arrow moves with the icon.
            _arrowTr.SetParent(_interactionIcon.transform);
            _arrowTr.position = _interactionIcon.transform.position + _arrowFixPos;
        }
    }

    public void OnSwitchStage1()
    {
        _arrowTr.SetParent(transform);
        _arrowTr.gameObject.SetActive(false);
    }
}
