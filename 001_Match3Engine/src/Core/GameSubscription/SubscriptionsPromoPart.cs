/*
 * Runs a promo dialog shown beside another "target" dialog, which is named by the
 * UIEventWindowInfo passed as the second open parameter. On open it can move itself to the front
 * or back of its siblings a frame later, and it refreshes the aspect-ratio changer. Accepting
 * closes the target and opens the subscriptions dialog; when that dialog closes, the target is
 * reopened with its original close callback and open parameters. _isClosed records whether the
 * target was already closed, so the escape button does not close it twice. OnOpen must have
 * received a UIEventWindowInfo before any other method runs, because each of them reads
 * _windowInfo.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace Core.GameSubscription
{
    public class SubscriptionsPromoPart : BaseDialogEventDialog<SubscriptionsPromoEventItem>
    {
        [SerializeField] private string _openDialogId = "SubscriptionsDialog";
        [SerializeField] private UIAspectRationChanger _aspectRationChanger;

        private UIEventWindowInfo _windowInfo;
        private bool _isClosed;
        
        private float _targetDialogOffset;

        protected override void OnOpen(params object[] param)
        {
            base.OnOpen(param);

            // Without a UIEventWindowInfo at index 1, _windowInfo stays null, and accept, escape
            // and position updates will throw.
            if (param.Length > 1 && param[1] is UIEventWindowInfo)
            {
                _windowInfo = param[1] as UIEventWindowInfo;
                if (_windowInfo.IsSetAsLastSibling)
                {
                    StartCoroutine(SetAsLastSibling());
                }

                if (_windowInfo.IsSetAsFirstSibling)
                {
                    StartCoroutine(SetAsFirstSibling());
                }
            }

            if (_aspectRationChanger != null)
            {
                _aspectRationChanger.UpdateValue();
            }
        }
        
        /// <summary>
        /// The sibling change is deferred to the end of the current frame instead of being applied
        /// inside OnOpen.
        /// </summary>
        private IEnumerator SetAsLastSibling()
        {
            yield return new WaitForEndOfFrame();
            transform.SetAsLastSibling();
        }
        
        private IEnumerator SetAsFirstSibling()
        {
            yield return new WaitForEndOfFrame();
            transform.SetAsFirstSibling();
        }
        
        public override void OnAcceptButtonClick()
        {
            var targetDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(_windowInfo.WindowId); 
            // The open parameters are read before the target closes, so the reopened target gets
            // the same arguments it had.
            object[] openParams = targetDialog != null ? targetDialog.GetOpenParams() : null;
            
            if (targetDialog != null)
            {
                // The saved callback is handed to the reopened target, so the caller's close
                // handler still runs, but only after the subscriptions dialog has been closed and
                // the target reopened.
                var onClose = targetDialog.OnClose;
                targetDialog.OnClose = null; // to prevent onClose invoke

                if (openParams != null)
                {
                    // The second argument to Open is the close callback, so this lambda reopens
                    // the target once the subscriptions dialog closes.
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_openDialogId, x =>
                    {
                        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_windowInfo.WindowId, onClose,
                            openParams);
                    });
                }
                else
                {
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_openDialogId, x =>
                    {
                        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_windowInfo.WindowId, onClose);
                    });
                }

                // The target is closed through its decline button, and _isClosed becomes true only
                // if the target was found.
                TryCloseTargetDialog(out _isClosed);
            }
        }
        
        /// <summary>
        /// Shifts the target's root child left by value on every call, relative to its current x.
        /// For example, x 0 and value 50 gives -50, and a second call with 50 gives -100. Only the
        /// latest value is kept in _targetDialogOffset.
        /// </summary>
        public void UpdateTargetDialogPosition(float value)
        {
            var targetDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(_windowInfo.WindowId);

            if (targetDialog != null)
            {
                // RootId is resolved with Transform.Find below the target, and nothing happens if
                // the target is not a RectTransform.
                var rootTransform = targetDialog.transform.Find(_windowInfo.RootId) as RectTransform;

                if (rootTransform != null)
                {
                    rootTransform.localPosition = new Vector3(rootTransform.localPosition.x - value, rootTransform.localPosition.y, rootTransform.localPosition.z);
                    _targetDialogOffset = value;
                }
            }
        }

        /// <summary>
        /// Escape closes the target at most once. If no target was found, _isClosed stays false and
        /// the next press tries again.
        /// </summary>
        public override void TryCloseWindowByEscapeButton()
        { 
            if (!_isClosed)
            {
                TryCloseTargetDialog(out _isClosed);
            }
        }

        private void TryCloseTargetDialog(out bool status)
        {
            var targetDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(_windowInfo.WindowId); 
            if (targetDialog != null)
            {
                targetDialog.OnDeclineButtonClick();
                status = true;
            }
            else
            {
                status = false;
            }
        }
    }
}
