/// <summary>
/// Handler that is called when a popup's action fires.
/// </summary>
public interface IPopupActionHanlder
{
    void OnPopupAction();
}
