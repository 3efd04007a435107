/// <summary>
/// Currency "Frendies"
/// </summary>
public interface IFriendly
{
	/// <summary>
	/// Spending returns a bool to check, while adding returns nothing.
	/// </summary>
	bool TrySpendFrendies(int value);
	void AddFrendies(int value);

    void UpdateFriendies();
}
