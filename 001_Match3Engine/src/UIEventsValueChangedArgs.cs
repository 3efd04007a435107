/// <summary>
/// Event arguments carrying a new integer value for a value-changed event.
/// </summary>
public class UIEventsValueChangedArgs : UIEventsArgs
{
	public	int	NewValue
	{
		get;
		set;
	}
}
