/// <summary>
/// Plain data object pairing a user string with a long date value.
/// </summary>
public class GiftsDTO
{
    public string user;
    public long date;

    public GiftsDTO()
    {
    }
}
