/*
 * Drives a building customization tutorial through the customization dialog, which it fetches by
 * name from the dialog manager. Stage 1 selects a building skin in that dialog, and stage 2
 * triggers the dialog's accept action. A customize button click enters stage 1 and then selects
 * the building it was given.
 */
using Assets.Scripts.Core;
using UnityEngine;

public class UIFUEObjectCustomization : UIRichFUEObject
{
    public override void SwitchStage(int stageIndex)
    {
        base.SwitchStage(stageIndex);

        switch (stageIndex)
        {
            case 1:
                OnSwitchStage1();
                break;
            case 2:
                OnSwitchStage2();
                break;
        }
    }

    public void OnSwitchStage1(int buildingIndex = 0)
    {
        CustomizeBuildingDialog winCustomizeBuilding = ManagerLocator.Get<IDialogManager>().GetDialog<CustomizeBuildingDialog>("CustomizeBuildingDialog");
        winCustomizeBuilding.SelectBuildingSkin(buildingIndex);
    }

    private void OnSwitchStage2()
    {
        CustomizeBuildingDialog winCustomizeBuilding = ManagerLocator.Get<IDialogManager>().GetDialog<CustomizeBuildingDialog>("CustomizeBuildingDialog");
        winCustomizeBuilding.OnAcceptButtonClick();
    }

    public void OnCustomizeButtonClick(int buildingIndex)
    {
        // This calls the base version directly, not the override, so the override does not first
        // select building 0 before the requested index is applied.
        base.SwitchStage(1);
        OnSwitchStage1(buildingIndex);
    }
}
