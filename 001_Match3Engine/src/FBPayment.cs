/// <summary>
/// Pairs a payment id, fixed at construction, with a settable status.
/// </summary>
public class FBPayment
{
    public FBPayment(string id)
    {
        Id = id;
    }

    public string Id { get; private set; }
    public FBPaymentStatus Status { get; set; }
}
