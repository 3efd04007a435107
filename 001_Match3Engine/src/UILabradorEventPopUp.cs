/// <summary>
/// Special event popup that adds nothing to UISpecialEventPopup's timer and play handling.
/// </summary>
public class UILabradorEventPopUp : UISpecialEventPopup
{

}
