/// <summary>
/// Blocks input, optionally with a float delay, and unlocks it.
/// </summary>
public interface IInputBlocker
{
	void UnlockInput();
	void BlockInput();
	void BlockInput(float delay);
}
