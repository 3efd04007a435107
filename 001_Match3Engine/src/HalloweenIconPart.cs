/*
 * Chooses the dialog the event icon opens. Two serialized flags force the first-start or
 * not-joined popup, and first-start wins when both are set; otherwise the event item decides.
 */
using Assets.Scripts.Cutscene;

[NodeGroup("Halloween")]
public class HalloweenIconPart : BaseSpecialEventIconPart<HalloweenEventItem>
{
	[UnityEngine.SerializeField]
	private bool _forceShowNotJoinedDialog = false;

	[UnityEngine.SerializeField]
	private bool _forceShowFirstStartDialog = false;

	protected override string GetDialogName()
	{
		if (_forceShowFirstStartDialog)
		{
			return _eventItem.firstStartPopupName;
		}

		if (_forceShowNotJoinedDialog)
		{
			return _eventItem.notJoinedPopupName;
		}

		return _eventItem.GetDialogName();
	}
}
