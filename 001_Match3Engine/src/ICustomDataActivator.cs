/// <summary>
/// Builds an object of the requested type from a string.
/// </summary>
public interface ICustomDataActivator
{
    T Deserialize<T>(string data);
}
