/*
 * Streak progress window that, after the base open, activates only the skin matching the streak
 * part's pack index and deactivates the rest; an out-of-range index hides every skin.
 */
using UnityEngine;

public class UIStreakProgressWindow : UISpecialEventWindow
{
    [SerializeField]
    private GameObject[] _skins;

    public override void OpenWindow(SpecialEventItem specialEvent, UISpecialEventParams parameters = null)
    {
        base.OpenWindow(specialEvent, parameters);

        StreakEventPart streakEventPart = specialEvent.GetPart<StreakEventPart>();
        int packIndex = streakEventPart.GetPackIndex();

        for(int i = 0; i < _skins.Length; i++)
        {
            _skins[i].SetActive(packIndex == i);
        }
    }
}
