/*
 * Event arguments carrying a list of inbox messages and an error flag.
 */
using System.Collections.Generic;

public class UIEventInboxArgs : UIEventsArgs
{
    public bool error;
    public List<InboxMessage> inbox;
}
