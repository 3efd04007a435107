/// <summary>
/// Dialog class with no members of its own; all behaviour is inherited from BaseDialog.
/// </summary>
public class TournamentFUEDialog : BaseDialog
{
}
