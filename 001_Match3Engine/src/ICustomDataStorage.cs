/// <summary>
/// Simple string storage
/// </summary>
public interface ICustomDataStorage
{
    /// <summary>
    /// Update data by some key
    /// </summary>
    void SetData(string key, string data);

    /// <summary>
    /// Is storage contains data by given key
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    bool IsDataExists(string key);

    /// <summary>
    /// Return string data by key
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    string GetData(string key);
}
