// Stand-in for the Unity engine's Slider: a value between minValue and maxValue, onValueChanged when it
// changes, and the handle's anchors following it along the slider.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        private RectTransform _handleRect;
        private float _minValue;
        private float _maxValue = 1f;
        private float _value;

        public RectTransform handleRect { get { return _handleRect; } set { _handleRect = value; UpdateVisuals(); } }

        public float minValue { get { return _minValue; } set { _minValue = value; Set(_value); } }

        public float maxValue { get { return _maxValue; } set { _maxValue = value; Set(_value); } }

        public virtual float value
        {
            get { return _value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        private void Set(float input)
        {
            float newValue = Mathf.Clamp(input, _minValue, _maxValue);
            if (_value == newValue) return;
            _value = newValue;
            UpdateVisuals();
            onValueChanged.Invoke(newValue);
        }

        // Puts the handle's anchors at the value's place, left to right.
        private void UpdateVisuals()
        {
            if (_handleRect == null) return;
            float v = Mathf.Approximately(_minValue, _maxValue) ? 0f : Mathf.InverseLerp(_minValue, _maxValue, _value);
            _handleRect.anchorMin = new Vector2(v, 0f);
            _handleRect.anchorMax = new Vector2(v, 1f);
        }
    }
}
