/// <summary>
/// Share request whose default, NOT_SHAREABLE, has isShareable false. Any constructed value is
/// shareable, and its id defaults to empty.
/// </summary>
public struct SocialShareData
{
    public static readonly SocialShareData NOT_SHAREABLE = new SocialShareData();

    public readonly bool isShareable;
    public readonly SocialShareType type;
    public readonly string id;

    public SocialShareData(SocialShareType pType, string pId = "")
    {
        isShareable = true;
        type = pType;
        id = pId;
    }
}
