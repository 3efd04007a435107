/*
 * ScriptableObject asset listing the available characters; a lookup by name walks the list in
 * order and returns the source GameObject of the first entry whose name matches exactly, or null
 * when none does.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Objects/CharacterAssetDataBase")]
public class CharacterDatabase : ScriptableObject
{
    public List<AssetBundleCharacter> CharactersList;

    private string _previousScene;

    public GameObject GetCharacterByName(string characterPrefabName)
    {
        for (int i = 0; i < CharactersList.Count; i++)
        {
            if (CharactersList[i].name.Equals(characterPrefabName))
            {
                return CharactersList[i].GetSource();
            }
        }

        return null;
    }
}

[System.Serializable]
public class AssetBundleCharacter : AssetBundleObject<GameObject>
{
}
