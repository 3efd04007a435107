/*
 * Patrick's progress bar: a slider over the event's levels whose value runs from one level to the next
 * over the given time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PatrickEvent
{
    public class UIPointSlider : MonoBehaviour
    {
        [SerializeField] private Slider _slider;

        public void UpdateSlider(int from, int to, float duration, Ease ease)
        {
            _slider.value = from;
            DOTween.To(() => _slider.value, x => _slider.value = x, to, duration).SetEase(ease);
        }
    }
}
