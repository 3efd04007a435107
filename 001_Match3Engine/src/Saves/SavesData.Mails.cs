/*
 * SavesData's mailbox (MailSystem): the mails that the player holds and the ids of the mails claimed.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

public partial class SavesData
{
    [ExtendedDataMember("ml")]
    public List<MailSaveItem> Mails { get; set; } = new List<MailSaveItem>();

    [ExtendedDataMember("mc")]
    public List<string> ClaimedMails { get; set; } = new List<string>();
}
