/*
 * Plain data holders for analytics events: each class is tagged with an event name, and each field
 * with the parameter key it is sent under. The tutorial event is filled in field by field. The two
 * A/B group events take their single group name through the constructor.
 */
using System;

namespace Assets.Scripts.Analytics
{
    [AnalyticsEventName("Tutorial", true)]
    public class TutorialAnalyticsEventDto
    {
        [AnalyticsParameterName("event_name")]
        public string EventTitle;

        [AnalyticsParameterName("tutorial_type")]
        public string Type;
        
        /// <summary>
        /// The key is step_number, not the field name: the attribute sets the key, so the field can
        /// be renamed without changing what is sent.
        /// </summary>
        [AnalyticsParameterName("step_number")]
        public uint StepBookmark;
        
        [AnalyticsParameterName("step_name")]
        public string StepName;
        
        [AnalyticsParameterName("quest_name")]
        public string QuestName;
        
        [AnalyticsParameterName("quest_stage")]
        public uint QuestStage;
        
        [AnalyticsParameterName("step_group")]
        public string StepGroup;
        
        [AnalyticsParameterName("category")]
        public string CategoryName;
    }

    [AnalyticsEventName("SetAbGroup")]
    public class SetAbGroupDto
    {
        [AnalyticsParameterName("ab_group")]
        public string AbGroupName;

        public SetAbGroupDto(string abGroupName)
        {
            AbGroupName = abGroupName;
        }
    }
    
    [AnalyticsEventName("SetAbGroupPrevious")]
    public class SetAbGroupPreviousDto
    {
        [AnalyticsParameterName("ab_group")]
        public string AbGroupName;

        public SetAbGroupPreviousDto(string abGroupName)
        {
            AbGroupName = abGroupName;
        }
    }
}
