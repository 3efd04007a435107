/*
 * Logs every share field (localized title, subject, body, URI and image URL) in one message and
 * shares nothing.
 */
using UnityEngine;

class DummyNativeSocialSharePlatform : NativeSocialSharePlatformBase
{
    protected override void Share(SocialShareParams shareParams)
    {
        Debug.LogFormat(
            "sharing native. Title: {0} \nsubject: {1} \n body: {2}\n uri: {3}\nimageURL: {4}",
            shareParams.GetLocalizedTitle(),
            shareParams.GetLocalizedSubject(),
            shareParams.GetLocalizedBody(),
            shareParams.GetURI(),
            shareParams.GetImageURL());
    }
}
