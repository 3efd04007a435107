/*
 * Unity asset node whose public name and hideFlags properties pass through to the base object;
 * Clone returns an instantiated copy.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    [Serializable]
    public class Node : ScriptableObject
    {
        public new string name
        {
            get { return base.name; }
            set { base.name = value; }
        }

        public new HideFlags hideFlags
        {
            get { return base.hideFlags; }
            set { base.hideFlags = value; }
        }

        public virtual Node Clone()
        {
            // Instantiate copies the serialized fields into a new asset object.
            return Instantiate(this);
        }
    }
}
