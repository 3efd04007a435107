/// <summary>
/// Plain data for one purchase: USD price, test flag, balances before and after, source, friend
/// count and level.
/// </summary>
public class IAPParameters
{
    public float usdPrice = 0f;
    public bool test = false;
    public BalanceParams preBalance = new BalanceParams();
    public BalanceParams postBalance = new BalanceParams();
    public SourceParameters sourceParams;
    public int fbFriends = 0;
    public bool newDepositor = false;
    public int levelId = 0;
}
