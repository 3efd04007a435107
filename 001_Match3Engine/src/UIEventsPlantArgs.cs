/// <summary>
/// UI event arguments carrying the plant element the event concerns.
/// </summary>
public class UIEventsPlantArgs : UIEventsArgs
{
	public PlantElement plantElement;
}
