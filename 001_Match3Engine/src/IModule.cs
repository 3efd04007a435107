/// <summary>
/// Module contract with an active flag, Initialize, Prepare, Start and End steps, and typed
/// settings access.
/// </summary>
public interface IModule
{
    bool IsActive { get; }
    void Initialize();
    void Prepare();
    void Start();
    void End();
    T GetModuleSettings<T>() where T : IModuleSettings;
}
