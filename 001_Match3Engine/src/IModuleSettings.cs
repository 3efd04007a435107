/// <summary>
/// The settings of a module (IModule.GetModuleSettings): the kind of object that a module's typed
/// settings access hands out.
/// </summary>
public interface IModuleSettings
{
}
