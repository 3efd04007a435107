
/// <summary>
/// Empty base for parameter objects; subclasses carry a roulette id, minute count or event item.
/// </summary>
public class FUEParams
{

}

public class RouletteFUEParams : FUEParams
{
	public string RouletteId { get; set; }
}

public class InfiniteLivesFUEParams : FUEParams
{
	public int Minutes { get; set; }
}

public class EventFueParams : FUEParams
{
	public SpecialEventItem EventItem { get; set; }
}
