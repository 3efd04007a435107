/// <summary>
/// Records a location customization: source, type, item ids and each currency spent.
/// </summary>
public class CustomizeLocationParams
{
	public SourceParameters sourceParams;
	public string customType;
	public string itemId;
	public string selectedItemId;
	public int coinsSpent;
	public int friendiesSpent;
	public int keysSpent;
}
