/// <summary>
/// A notification's title, text, absolute scheduled time and image name, set once in the
/// constructor. It also carries an Android channel, which has a fixed default. SetChannel treats
/// its id argument as a suffix appended to a fixed base id, while the channel name is taken as
/// given.
/// </summary>
public class LocalNotification
{
    public readonly string notificationTitle;
    public readonly string notificationText;
    public readonly int scheduledTime;
    public readonly string imageName;
    public string channelId = "com.caldebex.familyresort";
    public string channelName = "FamilyResort";
    
    public LocalNotification(string title, string text, int pScheduledTime, string pImageName) {
        notificationTitle = title;
        notificationText = text;
        scheduledTime = pScheduledTime;
        imageName = pImageName;
    }

    public void SetChannel(string channelId, string channelName) {
        this.channelId = "com.caldebex.familyresort." + channelId;
        this.channelName = channelName;
    }
}
