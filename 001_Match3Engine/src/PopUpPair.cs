/// <summary>
/// Pairs a popup window prefab with its parent window.
/// </summary>
public struct PopUpPair
{
    public UIBaseWindow windowPrefab;
    public UIBaseWindow parentWindow;
}
