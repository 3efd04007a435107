/// <summary>
/// Popup with no behaviour of its own beyond its UIPopupWindow base.
/// </summary>
public class UILivesFullPopup : UIPopupWindow {

}
