/*
 * In-level points panel that closes at once when the user has not started the event. Otherwise it
 * shows its modificator view only while the event's modificator is active.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using VD2020;

namespace VD2020
{
    public class VDLevelPointsDialog : BasePointsInMatch3DialogPart
    {
        [SerializeField] private GameObject _modificatorView;
        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            VDEventItem currentEvent = _specialEvent as VDEventItem;
            if (!currentEvent.IsUserStartEvent())
            {
                CloseImmideatly();
                return;
            }
            if (_modificatorView != null)
            {
                _modificatorView.gameObject.SetActive(currentEvent.CurrentModificator.IsModificatorActive());
            }
        }
    }
}
