/*
 * Calendar settings attached to a special event: icon, description and title keys, priority, cell
 * background and a subscription boost flag.
 */
using UnityEngine;

public class CalendarPart : EventPart
{
    public AssetBundleSprite Icon;
    public string DescriptionLocalizationKey;
    public string DescriptionLocalizationSheet;
    [HideInInspector] public string Id;

    [Header("WithPriority")]
    public int Priority;
    public string TitleLockalizationKey;
    public string TitleLocalizationSheet;

    public AssetBundleSprite CalendarCellBackground;

    [Header("HasSubscriptionsBoost")] 
    public bool HasSubscriptionBoost;

    public override void OnInit()
    {
        // Id is hidden in the inspector and filled from the owning event item on init.
        Id = EventItem.id;
    }
}
