/// <summary>
/// Holds a bundle's name, load type, and start and end times.
/// </summary>
public class BundlesLoadingParams
{
	public string bundleName;
	public BundleLoadType loadType;
	public int startTime;
	public int endTime;

	public BundlesLoadingParams()
	{
		
	}
}
