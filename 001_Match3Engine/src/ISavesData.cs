/// <summary>
/// Save data that updates its stored state and applies it back.
/// </summary>
public interface ISavesData
{
    void UpdateData();
    void ApplyData();
}
