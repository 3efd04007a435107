/// <summary>
/// Bundles balance settings, a friend count and a depositor flag together.
/// </summary>
public class EnterParams
{
	public BalanceParams balance;
	public int friends;
	public bool isDepositor;
}
