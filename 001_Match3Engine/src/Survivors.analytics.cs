/// <summary>
/// Plain data records for analytics: user assignment, per-level results with duration and move
/// counts, and payments. Each record carries a user id and an ab string.
/// </summary>
public class ABInitDTO
{
	public int userId;

	public string ab;
}

public class ABLevelDTO
{
	public int userId;

	public int levelId;

	public bool won;

	public int duration;

	public int movesTotal;

	public int movesSpent;

	public int movesAdd;

	public bool nwa;

	public string ab;

	public int ab_v;

	public string levelKey;
}

public class ABPaymentDTO
{
	public int userId;

	public int levelId;

	public string orderId;

	public string itemName;

	public float itemPrice;

	public string ab;

	public int ab_v;
}
