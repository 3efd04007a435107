/*
 * StorageController's daily challenges' history (kept in SavesData.DCH).
 */
namespace Assets.Scripts.Core
{
    public partial class StorageController
    {
        public DailyChallengeHistory DCHistory
        {
            get { return SavesData == null ? null : SavesData.DCH; }
        }
    }
}
