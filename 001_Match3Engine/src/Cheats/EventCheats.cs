/*
 * A tester panel of an event's dialog: Init gives it the event and the dialog, and shows its button
 * only in the game's debug mode (the general settings' DebugMode); the button opens the panel.
 */
using UnityEngine;

namespace Cheats
{
    public class EventCheats<TEvent, TDialog> : MonoBehaviour where TEvent : SpecialEventItem where TDialog : BaseDialog
    {
        protected TEvent _eventItem;
        protected TDialog _dialog;

        public void Init(TEvent eventItem, TDialog dialog, GameObject button)
        {
            _eventItem = eventItem;
            _dialog = dialog;
            gameObject.SetActive(false);
            button.SetActive(ResourceManager.GetGeneralSettings().DebugMode);
        }

        public virtual void Open()
        {
            gameObject.SetActive(true);
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
