/*
 * Shows a message on a UI text for three seconds, then fades it out and clears it, reachable
 * through the static Instance set in Awake. Each LogToPanel call stops any running fade and
 * restarts the timer at full white.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace M3Creator
{
    public class DebugPanel : MonoBehaviour
    {
        [SerializeField]
        private Text _debugText;

        public static DebugPanel Instance { get; private set; } 
        private Coroutine _hideRoutine;

        private DebugPanel() { }

        private void Awake()
        {
            Instance = this;
        }

        public void LogToPanel(string text)
        {
            if (_hideRoutine != null)
            {
                StopCoroutine(_hideRoutine);
            }
            _debugText.text = text;
            _debugText.color = Color.white;
            _hideRoutine = StartCoroutine(HideText());
        }

        private IEnumerator HideText()
        {
            yield return new WaitForSeconds(3f);
            WaitForSeconds waitStep = new WaitForSeconds(0.02f);
            float step = 0.01f;
            Color tempColor = _debugText.color;
            // Alpha drops by 0.01 every 0.02 s, so from 1 it takes about 100 steps, roughly two
            // seconds, before the text is cleared.
            while(_debugText.color.a > 0)
            {
                tempColor.a -= step;
                _debugText.color = tempColor;
                yield return waitStep;
            }
            _debugText.text = string.Empty;
        }
    }
}
