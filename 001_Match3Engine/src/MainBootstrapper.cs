using UnityEngine;

public class MainBootstrapper : BaseBootstrapper
{
	[SerializeField]
	private Transform _dialogsParent;

	public static bool IsInitialized;

	public void Initialize()
	{
		IsInitialized = true;
	}
}
