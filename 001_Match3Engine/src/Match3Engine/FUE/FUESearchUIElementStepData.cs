/*
 * A tutorial step that points at an element of the level's screen: the centre of the active
 * object at elementPath (its name, or its path from a root).
 */
using System;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUESearchUIElementStepData : FUESearchItemStepData
    {
        public string elementPath;

        public override Vector2 GetPosition()
        {
            RectTransform element = (RectTransform)GameObject.Find(elementPath).transform;
            return element.TransformPoint(element.rect.center);
        }
    }
}
