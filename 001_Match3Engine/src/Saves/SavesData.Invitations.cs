/*
 * SavesData's invitation history (StorageController.InvitationHistory): friends invited and the
 * inviter's rewards.
 */
using GameDevWare.Serialization;

public partial class SavesData
{
    [ExtendedDataMember("ih")]
    public InvitationHistory IH { get; set; } = new InvitationHistory();
}
