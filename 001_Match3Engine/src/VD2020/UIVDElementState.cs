/*
 * The state of one lot of the Valentine's Day event's track (kept by index in VDSaveItem): still
 * closed, opened and waiting to be claimed, or received. Closed is the default of a lot not saved yet.
 */
namespace VD2020
{
	public enum UIVDElementState
	{
		Closed,
		Opened,
		Received
	}
}
