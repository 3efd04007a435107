/// <summary>
/// Declares a dialog type with no members of its own, so all behaviour comes from BaseDialog.
/// </summary>
public class IndependenceDayInfoDialog : BaseDialog
{
}
