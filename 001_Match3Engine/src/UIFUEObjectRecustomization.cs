/*
 * Guides the player back into building customization. Stage 0 moves the camera at FUE priority,
 * freezes it, shows a marker at worldPosition and sets an update action that switches to stage 1
 * once the customization dialog is opened. Stage 1 hides the marker and restores camera control.
 * It then sets an update action that closes the tutorial window once the dialog is closed again.
 */
using Assets.Scripts.Core;
using UnityEngine;

public class UIFUEObjectRecustomization : UIRichFUEObject
{
    public UIMapAttachedElement benchAttach;
    public Vector3 cameraTarget;
    public Vector3 worldPosition;

    private CustomizeBuildingDialog _customizeBuildingWindow;
    private UIGameWindow _uiGameWindow;
    private CameraController _cameraController;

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
        _cameraController = MonoSingleton<GameController>.Instance.GetMainCamera();

        _cameraController.MoveCameraByTargetPosition(cameraTarget, _cameraController.defaultLerpValue, CameraController.CommandPriority.FUE);
        // Stage 1 resets these two settings to Default and false, so each entry into stage 0 has
        // to be followed by stage 1 to release the camera.
        _cameraController.MinCommandPriority = CameraController.CommandPriority.FUE;
        _cameraController.IsFreezed = true;

        benchAttach.gameObject.SetActive(true);
        benchAttach.enabled = true;
        benchAttach.SetTarget(null, worldPosition);

        _customizeBuildingWindow = ManagerLocator.Get<IDialogManager>().GetDialog<CustomizeBuildingDialog>("CustomizeBuildingDialog");

        SetUpdateAction(delegate
        {
            if (_customizeBuildingWindow.IsOpened)
            {
                SwitchStage(1);
            }
        }, true);
    }

    public void OnSwitchStage1()
    {
        benchAttach.gameObject.SetActive(false);

        // This uses the camera controller cached in stage 0, so stage 1 relies on stage 0 having
        // run first.
        _cameraController.MinCommandPriority = CameraController.CommandPriority.Default;
        _cameraController.IsFreezed = false;

        SetUpdateAction(delegate
        {
            if (!_customizeBuildingWindow.IsOpened)
            {
                _fueWindow.CloseWindow();
            }
        }, true);
    }
}
