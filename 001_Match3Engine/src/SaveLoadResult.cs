/// <summary>
/// Save or load outcome made of an error flag and a response, and the default has error false.
/// </summary>
public struct SaveLoadResult
{
    public bool error;
    public SaveLoadRespDTO response;
}
