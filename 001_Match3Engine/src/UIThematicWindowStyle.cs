/*
 * Enables only the object groups whose name matches the current thematic skin, disabling every
 * other group.
 */
using UnityEngine;

public class UIThematicWindowStyle : UIBaseWindowStyle
{
    [SerializeField]
    private ThematicSkinObject[] _skinObjects;

    public override void ApplyStyle()
    {
        string tematicSkinName = ResourceManager.GetGameSettings().GetCurrentTematicSkinName();

        if (string.IsNullOrEmpty(tematicSkinName))
        {
            // An empty or missing skin name selects the group named default.
            tematicSkinName = "default";
        }

        for (int i = 0; i < _skinObjects.Length; i++)
        {
            ThematicSkinObject skinObject = _skinObjects[i];

            // Comparison is exact and case-sensitive; an object in several groups takes the state
            // of the last one.
            var isObjectNeedEnable = skinObject.name.Equals(tematicSkinName);
            for (var j = 0; j < skinObject.objects.Length; j++)
            {
                skinObject.objects[j].SetActive(isObjectNeedEnable);
            }
        }
    }

    [System.Serializable]
    public struct ThematicSkinObject
    {
        public string name;
        public GameObject[] objects;
    }
}
