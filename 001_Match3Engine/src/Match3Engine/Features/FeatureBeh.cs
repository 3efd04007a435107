/*
 * Abstract MonoBehaviour base for features, which receive an element through Initialize and frame
 * time through OnUpdate.
 */
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine.Features
{
    /// <summary>
    /// Create for Behavior 
    /// </summary>
    public abstract class FeatureBeh : MonoBehaviour, IFeature
    {
        public abstract void Initialize(IElement iElement);

        public abstract void OnUpdate(float dTime);
    }
}
