using Assets.Scripts.Core;
using Assets.Scripts.GameLogic.Tech.GameLoadOperations.Operations;
using UnityEngine;

public class MainBootstrapper : BaseBootstrapper
{
	[SerializeField]
	private Transform _dialogsParent;

	public static bool IsInitialized;

	// The first scene's start: the bootstrapper and the dialogs' parent stay across scenes, the dialog
	// manager is registered with the dialogs' prefabs (the dialog database that ships under Resources), the window system is made and the saves load (a new player gets new ones).
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		ResourceLocator.DialogDataBaseSO = Resources.Load<DialogDataBase>(DialogDataBase.NAME);
		ManagerLocator.RegisterManager<IDialogManager>(new DialogManager(_dialogsParent));
		DorberoIdOverlayManager.Init();
		// Sellador's analytics SDK and its logs reporter, objects of the first scene; SELLADOR_URL, when set,
		// names its server in place of SERVER_PATH's. Its account is made here: the SDK holds its other events until then.
		SelladorAnalytics sellador = new GameObject("SelladorAnalytics").AddComponent<SelladorAnalytics>();
		sellador.SERVER_PATH = System.Environment.GetEnvironmentVariable("SELLADOR_URL") ?? sellador.SERVER_PATH;
		new GameObject("LogsReporter").AddComponent<LogsReporter>();
		sellador.CreateAccount();
	}

	// Then analytics and the Facebook SDK (the friends' platform) start and the load operations run: the install referrer is read, the start's
	// bundles load, the progress is compared with the server's, the last scene the player was in
	// loads, the player's ads are asked of the game server and the size of its location's bundles still
	// to download is shown.
	private void Start()
	{
		UIMainController windows = UIMainController.Instance;
		StorageController storage = MonoSingleton<StorageController>.Instance;
		AnalyticsController analytics = MonoSingleton<AnalyticsController>.Instance;
		MonoSingleton<SocialController>.Instance.FriendsPlatform.InitFbSdk(null);
		OperationsLoader loader = new GameObject("OperationsLoader").AddComponent<OperationsLoader>();
		loader.LoadAsync(new GameLoadOperation[]
		{
			new InstallReferrerOperation(),
			new LoadInitialBundleOperation("settings"),
			new LoadInitialBundleOperation("uibundle"),
			new LoadInitialBundleOperation("commonresources"),
			new LoadInitialBundleOperation("audioresources"),
			new CompareProgressOperation(),
			new InitialLoadSceneOperation(),
			new LoadAdvertisingOperation(),
			new ShowLocationBundlesSizeOperation(!ResourceManager.GetGeneralSettings().DisableBundles)
		}, null, success => Initialize());
	}

	public void Initialize()
	{
		IsInitialized = true;
	}
}
