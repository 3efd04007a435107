/*
 * Fills the required Text component with the localized string for its key each time the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    [RequireComponent(typeof(Text))]
    internal class UiTextLocalizer : MonoBehaviour
    {
        [SerializeField] private string _localizationKey;

        [HideInInspector] private Text _targetTextComponent;


        private void Awake()
        {
            // Awake runs before OnEnable, so UpdateText finds the cached Text; a language change
            // shows only after the object is re-enabled.
            _targetTextComponent = GetComponent<Text>();
        }

        private void OnEnable()
        {
            UpdateText();
        }

        private void UpdateText()
        {
            var displayText = LocalizationManager.Instance.GetText(_localizationKey);

            _targetTextComponent.text = displayText;
        }
    }
}
