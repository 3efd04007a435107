/*
 * Abstract inbox entry that supplies display texts and click handling; GetPictureURL returns null
 * unless a subclass overrides it.
 */
using System;

public abstract class InboxMessage
{
	public Action<InboxMessage> ItemClick { get; set; }

	public abstract string GetNameText();
	public abstract string GetOperationText();
	public abstract string GetButtonText();
	public abstract void OnItemClick();

	public virtual string GetPictureURL()
	{
		return null;
	}
}
