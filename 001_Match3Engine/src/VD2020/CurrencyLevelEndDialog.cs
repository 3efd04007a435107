/*
 * A UI component that shows a currency's sprite and text value. currencyEndAnimPoint is public so
 * other code can read it as an animation target.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace VD2020
{
    public class CurrencyLevelEndDialog : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _currencyT;
        [SerializeField] private Image _currencyImg;
        public RectTransform currencyEndAnimPoint;

        public void SetImage(Sprite sprite)
        {
            _currencyImg.sprite = sprite;
        }

        public void SetText(string currencyValue)
        {
            _currencyT.text = currencyValue;
        }
        
    }
}
