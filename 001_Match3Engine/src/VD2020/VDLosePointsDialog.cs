/*
 * Lose-points notice that closes at once unless the user has started the event. Otherwise it fills
 * a localized format string from the Events sheet with the current level's points.
 */
using UnityEngine;
using TMPro;

namespace VD2020
{
    public class VDLosePointsDialog: BaseUIPartDialog
    {
        [SerializeField] private TextMeshProUGUI _text;   
        [SerializeField] private string _textKey;   
        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            VDEventItem currentEvent = _specialEvent as VDEventItem;
            if (!currentEvent.IsUserStartEvent())
            {
                CloseImmideatly();
                return;
            }
            var currentPoints = currentEvent.GetCurrentLevelPoints();
            _text.text = string.Format(Language.Get(_textKey, "Events"),currentPoints);
        }
    }
}
