/// <summary>
/// Lazily created singleton that owns one LocalStorage, built in the constructor and settable only
/// from inside the class.
/// </summary>
public class GlobalStorageController
{
	private static GlobalStorageController _instance;

	public static GlobalStorageController Instance
	{
		get
		{
			// The first access creates the instance, and later accesses reuse it.
			if (_instance == null)
			{
				_instance = new GlobalStorageController();
			}
			return _instance;
		}
	}

	public LocalStorage LocalStorage { get; private set; }

	public GlobalStorageController()
	{
		LocalStorage = new LocalStorage();
	}
}
