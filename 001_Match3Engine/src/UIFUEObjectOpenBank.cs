/*
 * Records in the stored purchase history that the bank tutorial was shown, but only when stage 1
 * is entered, for example through the bank button click.
 */
using Assets.Scripts.Core;

public class UIFUEObjectOpenBank : UIRichFUEObject
{
    public override void SwitchStage(int stageIndex)
    {
        base.SwitchStage(stageIndex);  
        if (stageIndex == 1)
            StorageController.Instance.IAPHistory.IsBankFUEShowed = true;                          
    }

    public void OnBankButtonClick()
    {
        SwitchStage(1);
    }
}
