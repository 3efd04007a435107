/*
 * Holds a string.Format template for a Google Analytics "send event" JavaScript call, which runs
 * only when ga is defined.
 */
using UnityEngine;

public class WebglGoogleAnalytics
{
    /// <summary>
    /// The doubled braces come out as single braces after formatting.
    /// </summary>
    private const string TRACK_EVENT_CALL = @"if (typeof ga != 'undefined') {{ ga('send', 'event', '{0}', '{1}') }}";

    public void TrackEvent(string eventCategory, string eventAction)
    {
    }
}
