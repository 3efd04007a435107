/*
 * A ScriptableObject asset, made from the Unity Create menu, that stores an information type with
 * title and text IDs. Its getters return the stored IDs unchanged.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "UIInformationData", menuName = "Scriptable Objects/UIInformationData")]
public class UIInformationData : ScriptableObject
{
    public InformationType informType;
    public string titleID;
    public string textID;

    public string GetTitle()
    {
        return titleID;
    }

    public string GetContent()
    {
        return textID;
    }

    public InformationType GetInformationType()
    {
        return informType;
    }
}
