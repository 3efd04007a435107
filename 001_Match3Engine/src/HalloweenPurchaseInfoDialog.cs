/*
 * Info dialog that shows one of two messages, locked or not enough currency, picked by a boolean
 * first open parameter.
 */
using TMPro;
using UnityEngine;

public class HalloweenPurchaseInfoDialog : BaseDialog
{

    [SerializeField]
    private TextMeshProUGUI _lockedT;
    [SerializeField]
    private TextMeshProUGUI _notEnoughMoneyT;

    protected override void OnOpen(params object [] param)
    {
        base.OnOpen(param);

        // With no parameters, neither text is toggled and both keep their previous active state.
        if (param != null && param.Length > 0)
        {
            bool isLocked = (bool) param[0];
            _lockedT.gameObject.SetActive(isLocked);
            _notEnoughMoneyT.gameObject.SetActive(!isLocked);
        }
    }

}
