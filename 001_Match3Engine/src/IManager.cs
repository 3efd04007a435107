/// <summary>
/// Marks a game manager that ManagerLocator registers and hands out by its interface.
/// </summary>
public interface IManager
{
}
