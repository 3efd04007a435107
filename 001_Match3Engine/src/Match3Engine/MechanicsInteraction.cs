/*
 * An editor asset listing which chips and elements each board mechanic blocks or allows. Type-name
 * lists are strings compared with Type.Name, while the turtle list uses ChipType values compared
 * with integer ids. The Passable and Blocked methods share the same membership test. Only the list
 * the caller passes decides the meaning, and an empty list always yields false.
 */
using System;
using Match3Engine;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
    [CreateAssetMenu(fileName = "MechanicsInteraction", menuName = "Match3/MechanicsInteraction")]
    public class MechanicsInteraction : ScriptableObject
    {
        /// <summary>
        /// Stored as enum values, so the Int32 overloads check it.
        /// </summary>
        public ChipType[] turtleBlockedChips;

        [DropdownListAttribute(typeof(Element))] 
        public String[] butterflyBlockedChips;

        [DropdownListAttribute(typeof(Element))] 
        public String[] snailAllowedChips;

        [DropdownListAttribute(typeof(Element))] 
        public String[] snailBlockedAbilities;

        [DropdownListAttribute(typeof(Element))] 
        public String[] icebergAllowedChips;

        [DropdownListAttribute(typeof(Element))] 
        public String[] rainbowBlockedChips;

        [DropdownListAttribute(typeof(Element))] 
        public String[] rainbowBlockedElements;

        [DropdownListAttribute(typeof(Element))] 
        public String[] yogurtBlockedElements;

        /// <summary>
        /// Compares against the short Type.Name, not the namespace-qualified name, with exact
        /// case-sensitive equality.
        /// </summary>
        public Boolean IsElementPassable(Type checkType, String[] allowedTypes)
        {
            for (int n = 0; n < allowedTypes.Length; n++)
            {
                if (allowedTypes[n].Equals(checkType.Name))
                    return true;
            }

            return false;
        }

        public Boolean IsElementBlocked(Type checkType, String[] blockedTypes)
        {
            for (int n = 0; n < blockedTypes.Length; n++)
            {
                if (blockedTypes[n].Equals(checkType.Name))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Each ChipType is cast to its integer value, so an enum member whose value is 3 matches
        /// checkId 3.
        /// </summary>
        public Boolean IsElementPassable(Int32 checkId, ChipType[] allowedTypes)
        {
            for (int n = 0; n < allowedTypes.Length; n++)
            {
                if ((Int32) allowedTypes[n] == checkId)
                    return true;
            }

            return false;
        }

        public Boolean IsElementBlocked(Int32 checkId, ChipType[] blockedTypes)
        {
            for (int n = 0; n < blockedTypes.Length; n++)
            {
                if ((Int32) blockedTypes[n] == checkId)
                    return true;
            }

            return false;
        }
    }
}
