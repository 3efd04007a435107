// Stand-in for the Facebook SDK's AppEventName and AppEventParameterName: the names of the standard
// app events and of their parameters, as FB.LogAppEvent takes them.
namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string InitiatedCheckout = "fb_mobile_initiated_checkout";
        public const string LevelAchieved = "fb_mobile_level_achieved";
        public const string Rate = "fb_mobile_rate";
        public const string TutorialCompletion = "fb_mobile_tutorial_completion";
        public const string UnlockedAchievement = "fb_mobile_achievement_unlocked";
        public const string ViewedContent = "fb_mobile_content_view";
    }

    public static class AppEventParameterName
    {
        public const string Level = "fb_level";
    }
}
