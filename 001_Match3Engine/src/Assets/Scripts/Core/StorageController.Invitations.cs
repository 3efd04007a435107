/*
 * StorageController's invitation history (kept in SavesData.IH).
 */
namespace Assets.Scripts.Core
{
    public partial class StorageController
    {
        public InvitationHistory InvitationHistory
        {
            get { return SavesData == null ? null : SavesData.IH; }
        }
    }
}
