/*
 * Shows a booster's description while its toggle is on. Turning the toggle on plays the shine
 * effect, sets the localized description key and hides the unfocus object. Turning it off stops
 * the shine and shows that object again. The listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Core.GameSubscription
{
    [RequireComponent(typeof(Toggle))]
    public class BoosterDescriptionToggle : MonoBehaviour
    {
        [SerializeField]
        private TMPLocalize _descriptionField = default;
        [SerializeField]
        private string _descriptionText = default;
        [SerializeField]
        private ParticleSystem _shineEffect = default;
        [SerializeField]
        private GameObject _unfocus = default;

        private Toggle _toggle = default;

        private void Awake()
        {
            _toggle = GetComponent<Toggle>();
            _toggle.onValueChanged.AddListener(OnToggleChangeState);
        }

        private void OnDestroy()
        {
            _toggle.onValueChanged.RemoveListener(OnToggleChangeState);
        }

        private void OnToggleChangeState(bool on)
        {
            if (on)
            {
                _shineEffect.Play();

                _descriptionField.SetTextKey(_descriptionText);
            }
            else
            {
                _shineEffect.Stop();
            }

            // This runs in both branches, so the unfocus object is always the inverse of the
            // toggle state.
            _unfocus.SetActive(!on);
        }
    }
}
