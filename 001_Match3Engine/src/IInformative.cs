/// <summary>
/// Provides a string id for information about the object.
/// </summary>
public interface IInformative 
{
    string GetInformationID();
}
