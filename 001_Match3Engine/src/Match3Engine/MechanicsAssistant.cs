/*
 * A singleton that holds chip lists set in the inspector for several mechanics and offers linear
 * lookups over them. Two overloads compare a runtime Type's simple Name against string lists. The
 * other two compare an integer id against ChipType values cast to int. The passable and blocked
 * variants of each pair have the same body: they return true on the first match and false for an
 * empty array.
 */
using System;
using UnityEngine;
using Tools;

namespace Match3Engine
{
    public class MechanicsAssistant : MonoSingleton<MechanicsAssistant>
    {
        public ChipType[] turtleBlockedChips;
        /// <summary>
        /// Entries are compared with Type.Name, which leaves out the namespace, so same-named chip
        /// classes in different namespaces match alike.
        /// </summary>
        [Inherited(typeof(Chip))]
        public string[] butterflyBlockedChips;

        [Inherited(typeof(Chip))]
        public string[] snailAllowedChips;

        public bool IsElementPassable(Type checkType, string[] allowedTypes)
        {
            for (int i = 0; i < allowedTypes.Length; i++)
            {
                if (allowedTypes[i].Equals(checkType.Name))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsElementBlocked(Type checkType, string[] blockedTypes)
        {
            for (int i = 0; i < blockedTypes.Length; i++)
            {
                if (blockedTypes[i].Equals(checkType.Name))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsElementPassable(int checkId, ChipType[] allowedTypes)
        {
            for (int i = 0; i < allowedTypes.Length; i++)
            {
                // The cast compares the enum's underlying value, so an id of 5 matches whichever
                // ChipType is declared as 5.
                if ((int)allowedTypes[i] == checkId)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsElementBlocked(int checkId, ChipType[] blockedTypes)
        {
            for (int i = 0; i < blockedTypes.Length; i++)
            {
                if ((int)blockedTypes[i] == checkId)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
