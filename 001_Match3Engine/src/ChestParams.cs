/// <summary>
/// Groups a roulette, its sector, reward source, gross value and spins used.
/// </summary>
public class ChestParams
{
	public Roulette roulette;
	public RewardSourceType sourceType;
	public float gross;
	public RouletteSector sector;
	public int spinsUsed;
	
	public ChestParams()
	{
		
	}

}
