/// <summary>
/// Base argument object carrying a game event type; subclasses add data.
/// </summary>
public class GameEventArgs 
{
	public GameEventType eventType;
}
