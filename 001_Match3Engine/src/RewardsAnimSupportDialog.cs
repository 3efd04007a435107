/*
 * The dialog that stands over the others while a dialog's rewards fly to their counters: opened with
 * the rewards (RewardsAnimSupportParams: the rewards and the counters' kinds it shows besides), it
 * keeps them until the dialog that opened it closes it.
 */
using System.Linq;

public class RewardsAnimSupportDialog : BaseDialog
{
	public RewardsAnimSupportParams Params { get; private set; }

	protected override void OnOpen(params object[] param)
	{
		base.OnOpen(param);
		Params = param.OfType<RewardsAnimSupportParams>().FirstOrDefault();
	}
}
