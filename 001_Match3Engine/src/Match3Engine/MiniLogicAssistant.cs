/*
 * The mini logics of the level in play: InitLevel makes each kind of LevelMiniLogic for the level's
 * field and keeps those that it needs. The board's fill brings in only the pieces that they allow,
 * and a mini logic's own piece through it. A piece collected through it counts towards the level's
 * goals.
 */
using System;
using System.Collections.Generic;
using Match3Level;

namespace Match3Engine
{
    public class MiniLogicAssistant : MonoSingleton<MiniLogicAssistant>
    {
        private readonly List<LevelMiniLogic> _miniLogics = new List<LevelMiniLogic>();

        public void InitLevel(FieldDataSO so)
        {
            FieldData fd = new FieldData
            {
                LevelId = so.LevelId, LevelNumber = so.LevelNumber, Match3Type = so.Match3Type,
                lines = so.lines, fruits = so.fruits, goal1 = so.goal1, goal2 = so.goal2
            };
            _miniLogics.Clear();
            foreach (Type type in typeof(LevelMiniLogic).Assembly.GetTypes())
            {
                if (typeof(LevelMiniLogic).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters)
                {
                    LevelMiniLogic miniLogic = (LevelMiniLogic)Activator.CreateInstance(type);
                    if (miniLogic.Init(fd))
                    {
                        _miniLogics.Add(miniLogic);
                    }
                }
            }
        }

        public List<LevelMiniLogic> GetMiniLogics()
        {
            return _miniLogics;
        }

        public bool IsSpawnAllowed(int id)
        {
            return _miniLogics.TrueForAll(x => x.IsSpawnAllowed(id));
        }

        public bool TrySpawn(Slot slot, int id)
        {
            return _miniLogics.Exists(x => x.TrySpawn(slot, id));
        }

        public void OnCollectElement(CollectItemData data)
        {
            if (SessionAssistant.logic != null)
            {
                SessionAssistant.logic.Collect(data);
            }
        }
    }
}
