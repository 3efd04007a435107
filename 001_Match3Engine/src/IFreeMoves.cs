/// <summary>
/// Event hook for using free moves and for trying a value change.
/// </summary>
public interface IFreeMoves : IEventHandler 
{
	void OnUseFreeMoves();
	void TryChangeValue();
}
