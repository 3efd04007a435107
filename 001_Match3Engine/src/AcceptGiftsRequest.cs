/// <summary>
/// POST request that sends accept data and gets a bool result.
/// </summary>
public class AcceptGiftsRequest : GameServerPostRequest<AcceptRequestData, bool>
{
}
