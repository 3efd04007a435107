/// <summary>
/// Special event window that adds no behavior to UISpecialEventWindow.
/// </summary>
public class UILabradorEventBackground : UISpecialEventWindow
{

}
