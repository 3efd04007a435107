/*
 * Attribute that tags a type with a group name string. Nested classes hold const names that can be
 * passed to it.
 */
using System;

namespace Assets.Scripts.Cutscene
{
    public class NodeGroupAttribute : Attribute
    {
        /// <summary>
        /// Holds the exact string passed to the constructor. Spaces and letter case are kept as
        /// given, as in "Subscription hack".
        /// </summary>
        public string groupName;

        public NodeGroupAttribute(string name)
        {
            groupName = name;
        }

        /// <summary>
        /// General group names. Each const is a compile-time string that is copied into attribute
        /// arguments, so changing a value changes every tag that uses it.
        /// </summary>
        public class GroupConstants
        {
            public const string CHARACTER = "Character";
            public const string CUT_SCENE = "CutScene";
            public const string MOVE = "Move";
            public const string BUILDING = "Building";
            public const string FUE = "Fue";
            public const string CAMERA = "Camera";
            public const string OTHER = "Other";
            public const string MATCH3 = "Match3";
            public const string QUESTS = "Quest";
            public const string MAIL = "Mail";
            public const string SHOP = "Shop";
            public const string TRAINING = "Training";
            public const string PAY_SEGMENTS = "PaySegments";
            public const string SUBSCRIPTION_HACK = "Subscription hack";
            public const string SUBSCRIPTIONS = "Subscriptions";
            public const string TRIGGER_OFFERS = "TriggerOffers";
            public const string TEAMS = "Teams";
            public const string MULTIOFFERS = "MultiOffers";
        }

        /// <summary>
        /// A second set of const names, "Timed" and "Daily", kept apart from the general groups.
        /// </summary>
        public class BusinessGroupConstants
        {
            public const string TIMED = "Timed";
            public const string DAILY = "Daily";
        }
    }
}
