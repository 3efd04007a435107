/// <summary>
/// Payment states, from not consumed, through client consumption and waiting, to consumed on the
/// server.
/// </summary>
public enum FBPaymentStatus
{
        NotConsumed,
        ConsumedOnClient,
        WaitingForServer,
        ConsumedOnServer
}
