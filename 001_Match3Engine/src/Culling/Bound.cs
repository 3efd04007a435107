/*
 * Culling contracts: a bound with visibility, radius and position that can be toggled, and an item
 * that can only be toggled.
 */
using UnityEngine;

namespace Culling {
    public interface ICullingBound {
        bool Visible { get; set; }
        float Radius { get; set; }    
        Vector3 Position { get; set; }
        void SetActive (bool value);
    }

    public interface ICullingItem
    {
        void SetActive (bool value);       
    }
}
