/*
 * An offer's timer: its text shows the time left as hours, minutes and seconds.
 */
using TMPro;
using UnityEngine;

namespace TriggerOffers
{
    public class ViewTimer : MonoBehaviour, IViewTimer
    {
        [SerializeField]
        private TMP_Text _text;

        public void SetSecondsLeft(int seconds)
        {
            if (seconds < 0)
                seconds = 0;
            _text.text = string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }
    }
}
