/// <summary>
/// Declares a BaseDialog subtype that adds no members, so it behaves exactly as BaseDialog.
/// </summary>
public class IndependenceDayStartMatch3Part : BaseDialog
{
}
