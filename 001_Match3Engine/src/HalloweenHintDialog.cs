/// <summary>
/// Ignores Close calls while the dialog is not open.
/// </summary>
public class HalloweenHintDialog : BaseDialog
{
	public override void Close()
	{
		if (!IsOpened)
		{
			return;
		}

		base.Close();
	}
}
