/*
 * Action that unlocks a shop lot by id without notification and finishes immediately.
 */
using UnityEngine;

public class UnlockLotAction : ScActionBase
{
    [SerializeField]
    private string _lotId;

    public override void Start()
    {
        base.Start();
        UnlockLot();
        Finish();
    }

    public override void Finish()
    {
        base.Finish();

    }

    public override void ForceFinish()
    {
        // The lot is unlocked before the base force finish, so skipping keeps the effect.
        UnlockLot();
        base.ForceFinish();
    }

    private void UnlockLot()
    {
        GameController.Instance.MyShop.UnlockLotSilent(_lotId);
    }
}
