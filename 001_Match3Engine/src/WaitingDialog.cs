/// <summary>
/// Dialog class with no members of its own, relying entirely on BaseDialog.
/// </summary>
public class WaitingDialog : BaseDialog
{
}
