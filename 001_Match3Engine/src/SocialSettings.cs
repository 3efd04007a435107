/*
 * Asset that holds the Facebook share options and the per-type share settings. A lookup takes the
 * first entry whose type matches, or null if none does. Native parameters add the URI format and
 * the Common localization sheet. Facebook parameters keep the constructor defaults: an empty URI
 * and the Facebook sheet.
 */
using System.Linq;
using UnityEngine;

public class SocialSettings : ScriptableObject
{
    public string FBWebGLLink;
    public bool DisableFBSharing;
    public string shareUriFormat;
    [SerializeField]
    public SocialShareSettings[] _shareSettings;
    public string _signKey = "YOUR_SIGN_KEY";

    public SocialShareSettings GetSocialShareSettings(SocialShareType type) =>
        _shareSettings.FirstOrDefault(x => x.type == type);

    public SocialShareParams GetNativeShareParams(SocialShareType type, string id) =>
        new SocialShareParams(GetSocialShareSettings(type), id, Language.CurrentLanguage(), _signKey, shareUriFormat, "Common");

    public SocialShareParams GetSocialShareParams(SocialShareType type, string id) =>
        GetSocialShareParams(type, id, Language.CurrentLanguage());

    public SocialShareParams GetSocialShareParams(SocialShareType type, string id, LanguageCode langCode) =>
        new SocialShareParams(GetSocialShareSettings(type), id, langCode, _signKey);
}
