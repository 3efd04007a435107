/*
 * Stores one location's quest data as a Unity asset made from the Quests create menu. Each quest
 * has an id and a list of buildings, and each building has a name, a progress skin, a save id and
 * a state string. The quest and building classes are serializable, so the inspector can edit them.
 * BuildingSaveIdData is not serializable and pairs a building name with a save id.
 */
using Assets.Scripts.Quests;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Quests {
    [CreateAssetMenu(menuName = "Quests/QuestsDatabase")]
    public class QuestsDatabase : ScriptableObject {
        [System.Serializable]
        public class QuestInfo {
            public string id;
            public List<QuestBuilding> buildings = new List<QuestBuilding>();
        }
        [System.Serializable]
        public class QuestBuilding {
            public string name;
            public string progressSkin;
            public int saveId;
            public string state;
        }
        public class BuildingSaveIdData {
            public string buildingName;
            public int saveId;

            public BuildingSaveIdData(string buildingName, int saveId) {
                this.buildingName = buildingName;
                this.saveId = saveId;
            }
        }

        public string locationId;
        [Header("Buildings")]
        public List<QuestInfo> quests = new List<QuestInfo>();

        private List<BuildingSaveIdData> buildingSaveIdData= new List<BuildingSaveIdData>();
    }
}
