/*
 * Carries everything needed to share one item: the settings for its type, an id, a sign key and a
 * URI format. Text comes from localization keys in the chosen sheet, formatted with the id. The
 * image name and image id come from the settings' format strings.
 */
using System;
using UnityEngine;

public struct SocialShareParams
{
    private readonly SocialShareSettings sss;
    private readonly string id;
    private readonly string langCode;
    private string localizationSheet;
    private string URI;
    private string signKey;

    public SocialShareParams(SocialShareSettings pSSS, string pId, LanguageCode pLangCode, string signKey,
        string uri = "", string sheetName = "Facebook")
    {
        this.sss = pSSS;
        this.id = pId;
        this.signKey = signKey;
        URI = uri;
        langCode = pLangCode.ToString().ToLower();
        localizationSheet = sheetName;
    }

    public string GetURIFormat()
    {
        return URI;
    }
    
    /// <summary>
    /// Fills placeholders {0} to {5} of the URI format with, in order, the base URL, the user id,
    /// the Md5Sum of the user id joined with the sign key, the image id, and the title and
    /// description ids localized for the current language. A non-empty id is then appended as
    /// &amp;p0. An empty URI format gives a link that holds only that suffix.
    /// </summary>
    public string GetURI()
    {
        string baseURL = ResourceManager.GetGeneralSettings().GetBaseURL();
        string user = GameServer.Instance.GetActualId;
        string hash = MonoSingleton<GameController>.Instance.Invite.Md5Sum(user + signKey);
        string lang = Language.CurrentLanguage().ToString();
        var localize = ResourceManager.GetInviteLinkLocalizationController();
        string _myPostTitle = localize.CalcId(sss.titleTmpl, lang);
        string _myPostDescription = localize.CalcId(sss.descriptionTemplate, lang);
        string _p0 = id;
        string _p1 = string.Empty;
        string _link;

        _link = string.Format(GetURIFormat(), baseURL, user, hash, GetImageId(), _myPostTitle, _myPostDescription);
        if (!string.IsNullOrEmpty(_p0))
            _link += string.Format("&p0={0}", _p0);
        if (!string.IsNullOrEmpty(_p1))
            _link += string.Format("&p1={0}", _p1);

        return _link;
    }

    public SocialShareType GetShareType() => sss.type;
    public string GetShareId() => id;

    //localization
    public string GetLocalizedTitle() => string.Format(GetTitleTempalate(), id);

    private string GetTitleTempalate() => Language.Get(sss.titleTmpl, localizationSheet);

    public string GetLocalizedSubject() => string.Format(GetDescriptionTemplate(), id);

    private string GetDescriptionTemplate() => Language.Get(sss.descriptionTemplate, localizationSheet);

    /// <summary>
    /// Gives the same text as GetLocalizedSubject, because both use the description template.
    /// </summary>
    public string GetLocalizedBody()  => string.Format(Language.Get(sss.descriptionTemplate, localizationSheet), id);

    //ids
    public string GetImageName() => string.Format(sss.imageNameTemplate, id);

    public string GetImageURL() => ConstantsNetwork.GetBaseURL() + "v2-bundles/storage/" + GetImageName();

    /// <summary>
    /// For example, imageIdFormat "ball_{0}" with id "7" gives "ball_7".
    /// </summary>
    public string GetImageId() => string.Format(sss.imageIdFormat, id);
}
