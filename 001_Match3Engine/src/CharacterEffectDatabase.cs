/*
 * ScriptableObject asset listing character effects, reusing AssetBundleCharacter entries; a lookup
 * returns the first entry whose name equals the requested one, or null.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Scriptable Objects/CharacterEffectAssetDataBase")]
public class CharacterEffectDatabase : ScriptableObject
{
    public List<AssetBundleCharacter> CharactersEffectList;

    public GameObject GetCharacterEffectByName(string characterEffectPrefabName)
    {
        for (int i = 0; i < CharactersEffectList.Count; i++)
        {
            if (CharactersEffectList[i].name.Equals(characterEffectPrefabName))
            {
                return CharactersEffectList[i].GetSource();
            }
        }

        return null;
    }
}
