/// <summary>
/// POST request that sends the requests flag and returns gift records.
/// </summary>
public class ListGiftsRequest : GameServerPostRequest<ListRequestData, GiftsResponseData[]>
{
}
