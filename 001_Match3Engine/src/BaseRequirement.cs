/// <summary>
/// Base for unlock conditions; each subclass answers IsCompleted itself.
/// </summary>
public abstract class BaseRequirement
{
	public abstract bool IsCompleted();
}
