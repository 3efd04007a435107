/// <summary>
/// A queued dialog that opens with its stored parameters and reports its id.
/// </summary>
public interface IDialogInQueue
{
    void OpenDialogWithParams();
    string GetIdDialog();
}
