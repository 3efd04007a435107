/*
 * Each time the dialog opens, it runs the base open logic, switches its focus toggle on and loads
 * the asset references under its game object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Core.GameSubscription
{
    public class SubscriptionPreviewDialog : BaseDialog
    {
        [SerializeField]
        private Toggle _focusToggle = default;

        protected override void OnOpen(params object[] param)
        {
            base.OnOpen(param);

            _focusToggle.isOn = true;

            AssetReferenceUtils.LoadAssets(gameObject);
        }
    }
}
