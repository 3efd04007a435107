/// <summary>
/// Serializable Unity events for window creation, window opening and main-logic initialization.
/// </summary>
[System.Serializable]
public class Events
{
	public UnityEngine.Events.UnityEvent OnCreateWindow;
	public UnityEngine.Events.UnityEvent OnOpenWindow;
	public UnityEngine.Events.UnityEvent OnMainLogicInit;
}
