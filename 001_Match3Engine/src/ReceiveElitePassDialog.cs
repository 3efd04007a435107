/*
 * Accept animates the pass object from its current position to EndPoint with the named tween set.
 * Only when that tween completes does it open the event's dialog ahead of the queue and then run
 * the base accept.
 */
using DG.Tweening;
using SpecialEvents.BattlePass;
using UnityEngine;

public class ReceiveElitePassDialog : BaseDialogEventDialog<BattlePassEventItem>
{
    public GameObject PassObject;
    public RectTransform EndPoint;
    [SerializeField] private CustomTween.DOTweenHelper _tweenHelper;
    [SerializeField] private string _setName = string.Empty;

    public override void OnAcceptButtonClick()
    {
        var tween = _tweenHelper.Play(PassObject.transform, PassObject.transform.position, EndPoint.position, _setName);
        tween.OnComplete(() =>
        {
            ManagerLocator.Get<IDialogManager>().OpenBeforeQueue<BaseDialog>(_specialEvent.GetDialogName(), null, _specialEvent);
            base.OnAcceptButtonClick();
        });
    }
}
