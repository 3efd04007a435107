/*
 * Abstract base for configurable notification items, built as a cutscene node. It holds the item's
 * key, delay, styling source and localisation keys, and offers helpers that choose a random title
 * or text variant. Subclasses decide in Notify when to fire, then call ScheduleLocalNotification,
 * which passes the request on together with this item's source.
 */
using System;
using UnityEngine;
using Assets.Scripts.Cutscene;


namespace Notifications
{
    public abstract class NotificationsItem : global::Assets.Scripts.Cutscene.Node
    {
        
        public string NotificationKey   ;
        public int ScheduleDelay;
        
        [SerializeField] protected NotificationsSource source;
        
        public NotificationsSource Source {
            get { return source; }
        }
        
        [Serializable]
        public class RandomKeyVariant
        {
            /// <summary>
            /// Starts with one null slot, so an unedited variant returns null rather than
            /// String.Empty.
            /// </summary>
            public string[] Variants = new string[1];
            
            public string GetRandom() {
                if (Variants.Length == 0) return String.Empty;
                // The upper bound of Random.Range for ints is exclusive, so every variant can be
                // picked and none is out of range.
                return Variants[UnityEngine.Random.Range(0, Variants.Length)];
            }
        }
        
        public RandomKeyVariant TitleKey;
        public RandomKeyVariant[] TextKeys;

        public string GetLocalizedText(int index = 0)
        {
            // An index past the end falls back to the first key. With no keys at all, the result
            // is an empty string.
            if (index >= TextKeys.Length)
            {
                if(TextKeys.Length > 0)
                {
                    return Language.Get(TextKeys[0].GetRandom(), "Notifications");
                }
                return string.Empty;
            }
            return Language.Get(TextKeys[index].GetRandom(), "Notifications");
        }

        public string GetRandomLocalizedText()
        {
            // With no text keys, the range is (0, 0), which gives 0, so the result is the
            // empty-string case above.
            return GetLocalizedText(UnityEngine.Random.Range(0, TextKeys.Length));
        }

        public string GetLocalizedTitle()
        {
            return Language.Get(TitleKey.GetRandom(), "Notifications");
        }

        public abstract void Notify();

        public void ScheduleLocalNotification(long scheduleTime, string title, string body) {
            // Goes through GameController's NotificationsController, so the pushes-enabled checks
            // and the platform choice made there apply.
            MonoSingleton<GameController>.Instance.Notifications.ScheduleLocalNotification(scheduleTime, title, body, source);
        }

        /// <summary>
        /// Items with this set to false are skipped by ScheduleAllLocalNotifications.
        /// </summary>
        public bool isEnabled = true;
    }
}
