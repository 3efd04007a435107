/// <summary>
/// Tracks booster counts by type, with separate add, use and remove operations.
/// </summary>
public interface IBoosterController 
{
    void Add(BoosterType booster, int amount);
    void Use(BoosterType booster, int amount);
    void Remove(BoosterType booster, int amount);
    int Count(BoosterType booster);
}
