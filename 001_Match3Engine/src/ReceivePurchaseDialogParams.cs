/// <summary>
/// Holds a rewards list plus reward-box and transparency options, passed as one parameter object.
/// </summary>
public class ReceivePurchaseDialogParams {
    public RewardsList rewardList;
    public bool useBox;
    public RewardBoxSkinType boxSkinType;
    public bool isTransparent;
}
