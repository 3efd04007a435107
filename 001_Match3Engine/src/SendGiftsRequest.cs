/// <summary>
/// POST request that sends send data and gets a bool result.
/// </summary>
public class SendGiftsRequest : GameServerPostRequest<SendRequestData, bool>
{
}
